/*
 * Starts the program in this process and checks what it does at startup and at shutdown. At
 * startup it checks the window title, that the interface file is written, loaded as the movie and
 * then removed, and that the socket service is listening. It also checks the /soloserver and
 * /restarted starts, how mouse and key input on the movie is filtered, the one-pixel margin kept
 * on resize, and what closing the window stops. Each test builds a Programma, which returns once
 * the window and the service exist, and disposes it so the next test starts with no program
 * running. Pointer input is sent through xdotool, so the tests need an X display.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AxShockwaveFlashObjects;
using Xunit;

namespace MotorController.Tests
{
    public class AvvioTest
    {
        // The program names its files as the base folder plus the name, as the test host gives that folder.
        static readonly string interfaccia = Programma.Cartella + "_0x1";

        /// <summary>
        /// Tries a TCP connection to the service port on loopback. A refused connection throws
        /// SocketException and reads as not listening; the using closes the probe connection at
        /// once.
        /// </summary>
        static bool ServizioInAscolto()
        {
            try
            {
                using (new TcpClient("127.0.0.1", 22760))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs xdotool with the given arguments and waits for it to exit. It then sleeps 300 ms so
        /// the events can reach the window before the caller asserts. InterfacciaTest uses it too.
        /// </summary>
        internal static void Xdotool(string argomenti)
        {
            Process.Start(new ProcessStartInfo("xdotool", argomenti) { UseShellExecute = false }).WaitForExit();
            Thread.Sleep(300);
        }

        [Fact]
        public void AvvioApreFinestraFileInterfacciaEServizio()
        {
            using (Programma programma = new Programma())
            {
                Assert.Equal("Motor Control Demonstrator", programma.Form.Text);
                Assert.True(File.Exists(interfaccia));
                // The movie is given as the full path of the interface file, while the field holds
                // the path relative to the base folder.
                Assert.Equal(Path.GetFullPath(interfaccia), programma.Form.axShockwaveFlash1.Movie);
                Assert.True(ServizioInAscolto());
                // The file is gone within 3 seconds even though the window is still open.
                Assert.True(Programma.Attendi(() => !File.Exists(interfaccia), 3000));
            }
        }

        [Fact]
        public void SoloServerNonCaricaIlFilmato()
        {
            // In server-only mode no movie is set and no interface file is written, but the
            // service still listens.
            using (Programma programma = new Programma("/soloserver"))
            {
                Assert.True(Server.ModalitaSoloServer);
                Assert.Null(programma.Form.axShockwaveFlash1.Movie);
                Assert.False(File.Exists(interfaccia));
                Assert.True(ServizioInAscolto());
                // The test expects the window to still report Normal after the movie's maximize
                // call in this mode.
                programma.Esegui(() => programma.Form.axShockwaveFlash1.RaiseFlashCall("<invoke name=\"maximize\"/>"));
                Assert.Equal(FormWindowState.Normal, programma.Form.WindowState);
            }
        }

        /// <summary>
        /// Starts a background thread that waits up to 10 seconds for a message box form that has a
        /// handle. It then records the box's control count followed by its title into testi and
        /// closes the box, so a message shown by the code under test does not wait for a user.
        /// </summary>
        static void ChiudiMessaggio(List<string> testi)
        {
            Thread t = new Thread(() =>
            {
                Form messaggio = null;
                Programma.Attendi(() =>
                {
                    // Enumerating OpenForms while a form opens or closes can throw
                    // InvalidOperationException; the poll just tries again 50 ms later.
                    try { messaggio = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm"); }
                    catch (InvalidOperationException) { }
                    return messaggio != null && messaggio.IsHandleCreated;
                }, 10000);
                // Invoke runs the record and the Close on the message box's own thread.
                messaggio.Invoke(new Action(() => { testi.Add(messaggio.Controls.Count + messaggio.Text); messaggio.Close(); }));
            });
            t.IsBackground = true;
            t.Start();
        }

        [Fact]
        public void FlashVecchioAggiornaDallOcxOEsce()
        {
            // The presence of flash.ocx in the program folder is what changes the outcome between
            // the two checks below.
            string ocx = Path.Combine(Programma.Cartella, "flash.ocx");
            // Sets the installed version that the check reads to a value it rejects; finally puts
            // back the value the other tests start with.
            AxShockwaveFlash.VersioneInstallata = 0x00090000;
            try
            {
                bool riavvia, esci;
                List<string> messaggi = new List<string>();
                // The closer thread is started before the call, so the message the check shows
                // gets recorded and dismissed. Single then expects exactly one box when there is
                // no ocx.
                ChiudiMessaggio(messaggi);
                MainForm.CheckFlashVersion(false, out riavvia, out esci);
                Assert.False(riavvia);
                Assert.True(esci);
                Assert.Single(messaggi);

                // An empty flash.ocx is enough: the same check now asks for a restart instead of
                // an exit.
                File.WriteAllText(ocx, "");
                MainForm.CheckFlashVersion(false, out riavvia, out esci);
                Assert.True(riavvia);
                Assert.False(esci);

                // Started again after the update and still old: the program closes rather than restart twice.
                Server.instance = null;
                // Server.instance was cleared just before, so a null after the join shows that the
                // /restarted start never created the service.
                Thread avvio = new Thread(() => typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "/restarted" } }));
                avvio.Start();
                // The entry point must return on its own within 10 seconds.
                Assert.True(avvio.Join(10000));
                Assert.Null(Server.instance);
            }
            finally
            {
                // Restores the version and removes the ocx even when an assertion fails, since
                // later tests start the program from the same folder.
                AxShockwaveFlash.VersioneInstallata = 0x000A0003;
                File.Delete(ocx);
            }
        }

        [Fact]
        public void TastoDestroETastoApplicazioneFiltratiSulFilmato()
        {
            using (Programma programma = new Programma())
            {
                AxShockwaveFlash flash = programma.Form.axShockwaveFlash1;
                List<MouseButtons> pulsanti = new List<MouseButtons>();
                Rectangle area = Rectangle.Empty;
                programma.Esegui(() =>
                {
                    flash.MouseDown += (s, e) => pulsanti.Add(e.Button);
                    // The screen rectangle is read on the UI thread. xdotool then right-clicks and
                    // left-clicks 50 pixels inside the movie's top-left corner; only the left
                    // press may reach MouseDown.
                    area = flash.RectangleToScreen(flash.ClientRectangle);
                });
                Xdotool("mousemove " + (area.X + 50) + " " + (area.Y + 50) + " click 3 click 1");
                Assert.Equal(new[] { MouseButtons.Left }, pulsanti.ToArray());

                // X has no Application key code for Mono, so its message is handed to the installed filter.
                RightButtonMessageFilter filtro = programma.Campo<RightButtonMessageFilter>("rightButtonMessageFilter");
                // Messages built by hand: the Application key aimed at the movie must be consumed
                // (true), an ordinary key passes, and a right-button press aimed at the form
                // rather than the movie passes.
                Message applicazione = Message.Create(flash.Handle, RightButtonMessageFilter.WM_KEYDOWN, (IntPtr)RightButtonMessageFilter.APPLICATIONKEY_CODE, IntPtr.Zero);
                Message lettera = Message.Create(flash.Handle, RightButtonMessageFilter.WM_KEYDOWN, (IntPtr)Keys.A, IntPtr.Zero);
                Message altroControllo = Message.Create(programma.Form.Handle, RightButtonMessageFilter.WM_RBUTTONDOWN, IntPtr.Zero, IntPtr.Zero);
                Assert.True(((IMessageFilter)filtro).PreFilterMessage(ref applicazione));
                Assert.False(((IMessageFilter)filtro).PreFilterMessage(ref lettera));
                Assert.False(((IMessageFilter)filtro).PreFilterMessage(ref altroControllo));
            }
        }

        [Fact]
        public void RidimensionareTieneIlFilmatoUnPixelDentro()
        {
            using (Programma programma = new Programma())
            {
                // With a client area of 800 by 600, the movie is expected at (1,1) with size 798
                // by 598, one pixel in from each edge (800 - 2 = 798).
                programma.Esegui(() => programma.Form.ClientSize = new Size(800, 600));
                Assert.True(Programma.Attendi(() => programma.Form.ClientSize == new Size(800, 600), 3000));
                Assert.True(Programma.Attendi(() => programma.Form.axShockwaveFlash1.Bounds == new Rectangle(1, 1, 798, 598), 3000));
            }
        }

        [Fact]
        public void ChiudereLaFinestraFermaServizioEFiltroETogliIlFile()
        {
            // Not wrapped in using, so Dispose is called here and its effects are checked after
            // it.
            Programma programma = new Programma();
            // The handle and the filter are taken while the window is alive, so they can still be
            // used after it closes.
            IntPtr handle = programma.Form.axShockwaveFlash1.Handle;
            RightButtonMessageFilter filtro = programma.Campo<RightButtonMessageFilter>("rightButtonMessageFilter");
            // Recreates the interface file, which startup already removed, to check that closing
            // deletes it.
            File.WriteAllText(interfaccia, "");
            programma.Dispose();
            Assert.False(programma.Thread.IsAlive);
            Assert.False(File.Exists(interfaccia));
            Assert.False(ServizioInAscolto());
            Message destro = Message.Create(handle, RightButtonMessageFilter.WM_RBUTTONDOWN, IntPtr.Zero, IntPtr.Zero);
            // After closing, the filter no longer consumes a right-button press on the movie's old
            // handle.
            Assert.False(((IMessageFilter)filtro).PreFilterMessage(ref destro));
        }
    }
}
