/*
 * Drives parameter load and save and the data log through the socket service, and answers the
 * program's file dialogs from the test thread. Each step sends a command, which makes the program
 * open a dialog. Programma.Dialogo waits for that dialog and fills or cancels it, and the result
 * is awaited either by command name or by reply ID. Files go to the system temp folder under
 * unique names and are deleted in finally blocks. Banco(false) and Banco(true) connect the
 * simulated board in integer or floating-point mode, and Banco() runs with no board.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MotorController.CmdClass;
using TM.Util.TMSocketMessages;
using Xunit;

namespace MotorController.Tests
{
    /// <summary>
    /// Parameters to and from files, and the data log, through the program's file dialogs.
    /// </summary>
    public class FileTest
    {
        /// <summary>
        /// A GUID in the name keeps files from different tests and runs apart.
        /// </summary>
        static string FileTemporaneo(string estensione)
        {
            return Path.Combine(Path.GetTempPath(), "mc-test-" + Guid.NewGuid().ToString("N") + estensione);
        }

        /// <summary>
        /// Sends the load command, answers the open dialog with file, and waits up to 5 seconds for
        /// a message whose command is SendParametersLoaded. It fails the test if no such message
        /// arrives.
        /// </summary>
        static TSkMsg Carica(Banco banco, string file)
        {
            banco.Client.Manda(CmdMotorControl.CmdMotorControllerLoadParameters);
            banco.Programma.Dialogo("openParametersDialog", file);
            TSkMsg caricati = banco.Client.Attendi(m => m.Comando.Azione == CmdMotorControl.CmdMotorControllerSendParametersLoaded, 5000);
            Assert.NotNull(caricati);
            return caricati;
        }

        /// <summary>
        /// Sends the parameters with the given format and answers the named save dialog. It then
        /// returns the integer list from the Req object of the SendParametersSaved message. formato
        /// is passed exactly as given: "csv" in one test, ".h" in the other.
        /// </summary>
        static List<int> Salva(Banco banco, string formato, string dialogo, string file, params TOParameter[] parametri)
        {
            MotorControllerSaveParameters_In salva = new MotorControllerSaveParameters_In { formato = formato };
            salva.parametri.AddRange(parametri);
            banco.Client.Manda(CmdMotorControl.CmdMotorControllerSaveParameters, salva);
            banco.Programma.Dialogo(dialogo, file);
            TSkMsg salvati = banco.Client.Attendi(m => m.Comando.Azione == CmdMotorControl.CmdMotorControllerSendParametersSaved, 5000);
            Assert.NotNull(salvati);
            // The message is matched by its command, so Leggi reads Req from Comando rather than
            // from a reply.
            return Client.Leggi<MotorControllerSendParametersSaved_In>(salvati, "Req").parametri;
        }

        [Fact]
        public void RigaCheNonENumeroMandaParametriCaricatiSenzaOggetto()
        {
            string file = FileTemporaneo(".csv");
            // The second line is not a number, so the loaded message carries a Req parameter with
            // no data.
            File.WriteAllLines(file, new[] { "120", "abc" });
            try
            {
                using (Banco banco = new Banco(false))
                    Assert.Null(Carica(banco, file).Comando.getParam("Req").Dati);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SaveParametersInCsvELoadParametersDannoGliStessiValori(bool virgolaMobile)
        {
            string file = FileTemporaneo(".csv");
            try
            {
                using (Banco banco = new Banco(virgolaMobile))
                {
                    // In float mode 1.5 tests whether a fraction survives the round trip. The
                    // saved list holds ints, so 1.5 is expected there as (int)1.5 = 1, while the
                    // reload must give 1.5 back from parametriFloat.
                    double[] valori = virgolaMobile ? new[] { 1.5, 3000 } : new double[] { 120, 3000 };
                    List<int> salvati = Salva(banco, "csv", "saveParametersFileCSVDialog", file, valori.Select(v => new TOParameter { Value = v }).ToArray());
                    Assert.Equal(valori.Select(v => (int)v), salvati);
                    MotorControllerSendParametersLoaded_In caricati = Client.Leggi<MotorControllerSendParametersLoaded_In>(Carica(banco, file), "Req");
                    // In integer mode the loaded ints are widened to double so both modes compare
                    // against the same array.
                    Assert.Equal(valori, virgolaMobile ? caricati.parametriFloat : caricati.parametri.Select(v => (double)v).ToList());
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FileHRiempieIlModelloConUnDefinePerParametro(bool virgolaMobile)
        {
            string file = FileTemporaneo(".h");
            try
            {
                using (Banco banco = new Banco(virgolaMobile))
                {
                    // The middle parameter has a blank CodeName and no define is expected for it,
                    // so only two lines remain.
                    Salva(banco, ".h", "saveParametersFileHDialog", file,
                        new TOParameter { CodeName = "SPEED_KP", Value = 120, Min = 0, Max = 1000, Name = "Speed Kp" },
                        new TOParameter { CodeName = " ", Value = 7 },
                        new TOParameter { CodeName = "MAX_SPEED", Value = 3000, Min = 100, Max = 6000, Name = "Max speed" });
                    string testo = File.ReadAllText(file);
                    Assert.StartsWith("#ifndef DEFPAR_H", testo);
                    Assert.DoesNotContain("//#PARAMS#", testo);
                    // Keeps only #define lines that contain a parenthesis, which leaves out the
                    // DEFPAR_H guard, and drops a trailing carriage return so the line ending does
                    // not matter.
                    string[] define = testo.Split('\n').Where(r => r.StartsWith("#define ") && r.Contains("(")).Select(r => r.TrimEnd('\r')).ToArray();
                    // Names are padded to 16 characters and values right-aligned in 7, for example
                    // "    120". Integer mode adds the Min and Max range, each right-aligned in 6
                    // characters, and the Name as comments.
                    if (virgolaMobile)
                        Assert.Equal(new[] { "#define SPEED_KP        \t\t\t(    120 )", "#define MAX_SPEED       \t\t\t(   3000 )" }, define);
                    else
                        Assert.Equal(new[] { "#define SPEED_KP        \t\t\t(    120 )\t\t//     0 <= X <=   1000\t\t//Speed Kp", "#define MAX_SPEED       \t\t\t(   3000 )\t\t//   100 <= X <=   6000\t\t//Max speed" }, define);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// FileShare.ReadWrite lets the file be read while the program may still hold it open for
        /// writing.
        /// </summary>
        static string Contenuto(string file)
        {
            using (StreamReader lettore = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return lettore.ReadToEnd();
        }

        [Fact]
        public void DataLogCreatoScrittoAzzeratoEChiuso()
        {
            string file = FileTemporaneo(".csv");
            try
            {
                using (Banco banco = new Banco())
                {
                    TSkMsg crea = banco.Client.Manda(CmdMotorControl.CmdMotorControllerDataLogCreateFile);
                    // Cancelling the save dialog makes the reply to the create command false; the
                    // reply is matched by the sent message's ID.
                    banco.Programma.Dialogo("saveFileDialog", null);
                    Assert.False(banco.Client.Attendi(m => m.Risposta && m.ID == crea.ID, 5000).Response.Responso);

                    crea = banco.Client.Manda(CmdMotorControl.CmdMotorControllerDataLogCreateFile);
                    banco.Programma.Dialogo("saveFileDialog", file);
                    Assert.True(banco.Client.Attendi(m => m.Risposta && m.ID == crea.ID, 5000).Response.Responso);
                    // Writes do not wait for a reply, so the file content is polled for up to 3
                    // seconds.
                    Action<string> scrivi = testo => banco.Client.Manda(CmdMotorControl.CmdMotorControllerDataLogWrite, new MotorControllerDataLogWrite_In { dataToWrite = testo });
                    scrivi("1;2\n");
                    scrivi("3;4\n");
                    Assert.True(Programma.Attendi(() => Contenuto(file) == "1;2\n3;4\n", 3000));
                    // Reset empties the file, so only the write that follows it remains.
                    banco.Client.Manda(CmdMotorControl.CmdMotorControllerDataLogResetFile);
                    scrivi("5;6\n");
                    Assert.True(Programma.Attendi(() => Contenuto(file) == "5;6\n", 3000));
                    banco.Client.Manda(CmdMotorControl.CmdMotorControllerDataLogCloseFile);
                    // After close, writes no longer reach the file, and the next write gets no
                    // reply within 500 ms.
                    scrivi("7;8\n");
                    Assert.Null(banco.Client.Invia(CmdMotorControl.CmdMotorControllerDataLogWrite, new MotorControllerDataLogWrite_In { dataToWrite = "9" }, 500));
                    Assert.Equal("5;6\n", Contenuto(file));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
