/*
 * Plays the movie's calls to the window by raising them on the UI thread, then checks what they
 * did: the memory value returned, quit, minimize, maximize and dragging the window. The last test
 * starts the test executable as a separate process with /FLASHUPDATED, so the program sees a real
 * command-line argument, and checks the text that process prints.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace MotorController.Tests
{
    /// <summary>
    /// Calls the interface movie makes to the window, played through the Flash stand-in.
    /// </summary>
    public class InterfacciaTest
    {
        /// <summary>
        /// Wraps the function name in an invoke request with an xml return type and no arguments,
        /// and raises it on the UI thread.
        /// </summary>
        static void Chiama(Programma programma, string funzione)
        {
            programma.Esegui(() => programma.Form.axShockwaveFlash1.RaiseFlashCall("<invoke name=\"" + funzione + "\" returntype=\"xml\"><arguments></arguments></invoke>"));
        }

        [Fact]
        public void GetProcessMemoryRendeLaMemoriaComeString()
        {
            using (Programma programma = new Programma())
            {
                Chiama(programma, "GetProcessMemory");
                // The answer is left in ReturnValue as a string element holding only digits.
                Assert.Matches(new Regex("^<string>[0-9]+</string>$"), programma.Form.axShockwaveFlash1.ReturnValue);
            }
        }

        [Fact]
        public void QuitChiudeIlProgramma()
        {
            using (Programma programma = new Programma())
            {
                Chiama(programma, "quit");
                // quit must end the UI thread within 10 seconds; after that, nothing accepts
                // connections on the service port.
                Assert.True(programma.Thread.Join(10000));
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", 22760));
            }
        }

        [Fact]
        public void MinimizeRiduceLaFinestra()
        {
            using (Programma programma = new Programma())
            {
                Chiama(programma, "minimize");
                Assert.True(Programma.Attendi(() => programma.Form.WindowState == FormWindowState.Minimized, 3000));
            }
        }

        [Fact]
        public void MaximizeIngrandisceLaFinestra()
        {
            using (Programma programma = new Programma())
            {
                Chiama(programma, "maximize");
                // Mono 6.8 on 64 bits reads only one of the two maximized atoms the window manager
                // sets, so it keeps reporting Normal and the toggle back cannot be seen here.
                Assert.True(Programma.Attendi(() => programma.Form.Width >= Screen.PrimaryScreen.WorkingArea.Width, 3000));
            }
        }

        [Fact]
        public void StartWinMoveSegueIlMouseFinoAlRilascio()
        {
            using (Programma programma = new Programma())
            {
                // The window must follow the pointer by the same offset: from (100,100) to
                // (130,80) inside the movie gives +30 in x and -20 in y.
                Point inizio = programma.Form.Location;
                Rectangle area = programma.Form.axShockwaveFlash1.RectangleToScreen(programma.Form.axShockwaveFlash1.ClientRectangle);
                AvvioTest.Xdotool("mousemove " + (area.X + 100) + " " + (area.Y + 100) + " mousedown 1");
                // The button is already held when startWinMove arrives, as it would be during a
                // drag.
                Chiama(programma, "startWinMove");
                AvvioTest.Xdotool("mousemove " + (area.X + 130) + " " + (area.Y + 80));
                Assert.True(Programma.Attendi(() => programma.Form.Location == new Point(inizio.X + 30, inizio.Y - 20), 3000), "at " + programma.Form.Location + " from " + inizio);
                // After release, further pointer motion must leave the window where it was.
                AvvioTest.Xdotool("mouseup 1");
                AvvioTest.Xdotool("mousemove " + (area.X + 200) + " " + (area.Y + 200));
                Assert.Equal(new Point(inizio.X + 30, inizio.Y - 20), programma.Form.Location);
            }
        }
    
        [Fact]
        public void UpdateFlashOcxDopoIlRiavvioRegistraSoltanto()
        {
            // Runs under mono with /FLASHUPDATED as a real argument; Driver then plays the
            // updateFlashOcx request.
            ProcessStartInfo info = new ProcessStartInfo("mono", Path.Combine(Programma.Cartella, "MotorController.Tests.exe") + " /FLASHUPDATED");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            Process processo = Process.Start(info);
            // Reads all of standard output, then all of standard error. The test expects an update
            // failure message together with the window still open.
            string uscita = processo.StandardOutput.ReadToEnd() + processo.StandardError.ReadToEnd();
            Assert.True(processo.WaitForExit(30000));
            Assert.True(uscita.Contains("Update FlashPlayer failed"), uscita);
            Assert.Contains("window open", uscita);
        }
    }
}
