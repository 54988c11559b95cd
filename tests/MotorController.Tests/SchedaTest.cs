/*
 * Runs each board job through the socket service against a simulated motor board, usually once for
 * the integer board and once for the floating-point one. A Banco sets up the server, a Client and
 * the simulated Scheda. Each test sends a command, checks the reply, and then reads the board back
 * through the monitor variables, the parameters or the board's own log of received frames. Tests
 * that need a port with a silent or misbehaving board on the other end use socat to create
 * pseudo-terminals and remove them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using MotorController.CmdClass;
using TM.Tools;
using TM.Util.TMSocketMessages;
using Xunit;

namespace MotorController.Tests
{
    /// <summary>
    /// The board jobs through the socket, on the simulated board of each kind.
    /// </summary>
    public class SchedaTest
    {
        /// <summary>
        /// The twenty parameters the simulated integer board holds. Parametri derives the
        /// floating-point board's values from these.
        /// </summary>
        static readonly double[] parametriIntera = { 4, 2000, 3000, 1000, 120, 30, 200, 50, 500, 0, 900, 12, 16, 500, 4000, 30, 10, 50, 3600, 5 };

        /// <summary>
        /// Returns the parameters expected from the board of the given kind. On the integer board
        /// they are parametriIntera unchanged.
        /// </summary>
        static double[] Parametri(bool virgolaMobile)
        {
            // Indices of the parameters that the floating-point board holds divided by 100.
            int[] guadagni = { 4, 5, 6, 7, 17, 19 };
            // Each selected value is divided by 100 and passed through float, so it matches what a
            // single-precision board returns. For example, index 4 is 120, which becomes 1.2f as a
            // double; index 19 is 5, which becomes 0.05f.
            return parametriIntera.Select((v, i) => virgolaMobile && guadagni.Contains(i) ? (double)(float)(v / 100) : v).ToArray();
        }

        /// <summary>
        /// Banco without an argument leaves selecting the board and connecting to it to the test.
        /// </summary>
        [Fact]
        public void IsConnessoToBoardConnetteInBackgroundEScriveLaPortaNellIni()
        {
            // Scheda(false) supplies the port of a simulated integer board, which the test
            // connects to through the socket.
            using (Scheda scheda = new Scheda(false))
            using (Banco banco = new Banco())
            {
                // Asked before a board is selected, a retry is answered with no connection.
                MotorControllerIsConnessoToBoard_Out prima = banco.Client.Ret<MotorControllerIsConnessoToBoard_Out>(CmdMotorControl.CmdMotorControllerIsConnessoToBoard, new MotorControllerIsConnessoToBoard_In { Retry = true, SerialPort = scheda.Porta });
                // The request itself succeeds, but it reports neither a connection nor one in
                // progress.
                Assert.True(prima.Responso);
                Assert.False(prima.Connesso || prima.ConnessioneInCorso);
                banco.Seleziona();
                MotorControllerIsConnessoToBoard_Out stato = banco.Connetti(scheda.Porta);
                Assert.True(stato.Connesso);
                Assert.False(stato.ConnessioneInCorso || stato.ConnessioneFallita);
                // The simulated board reports 0x0103 as its version.
                Assert.Equal(0x0103, stato.VersioneBoard);
                // A successful connection stores the port and the baud rate in MotorBoard.ini.
                TM_IniFile ini = new TM_IniFile("MotorBoard.ini");
                Assert.Equal(scheda.Porta, ini.Read("MAIN", "ComPort", ""));
                Assert.Equal("115200", ini.Read("MAIN", "BaudRate", ""));
            }
        }

        /// <summary>
        /// A pseudo-terminal with nothing behind it but a sleeping process, so the connection
        /// attempt gets no board answers.
        /// </summary>
        [Fact]
        public void PortaSenzaSchedaDaConnessioneFallita()
        {
            using (Banco banco = new Banco())
            using (Process muta = Process.Start("socat", "pty,link=/tmp/mc-test-muta,raw,echo=0 EXEC:\"sleep 60\""))
            {
                // socat creates the link asynchronously, so the test waits up to 5 s for the link
                // to appear before using it.
                Assert.True(Programma.Attendi(() => File.Exists("/tmp/mc-test-muta"), 5000));
                banco.Seleziona();
                MotorControllerIsConnessoToBoard_Out stato = banco.Connetti("/tmp/mc-test-muta");
                Assert.False(stato.Connesso);
                Assert.True(stato.ConnessioneFallita);
                muta.Kill();
            }
        }

        /// <summary>
        /// Banco(false) comes already connected to the integer board.
        /// </summary>
        [Fact]
        public void SconnettiFermaTreVolteEChiudeLaPorta()
        {
            using (Banco banco = new Banco(false))
            {
                Assert.True(banco.Client.Ret<MotorControllerSconnettiFromBoard_Out>(CmdMotorControl.CmdMotorControllerSconnettiFromBoard).Responso);
                Assert.False(Server.instance.bc.SerialeAperta);
                // The last three frames the board received must all be the same stop frame.
                string[] righe = banco.Scheda.Log.Trim().Split('\n');
                Assert.All(righe.Skip(righe.Length - 3), r => Assert.Equal("command 03 address 66 data 42-00-00-00", r.Trim()));
            }
        }

        /// <summary>
        /// Each test with this pair of cases runs on both the integer board and the floating-point
        /// board.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LeggiVariabiliRendeIlMonitor(bool virgolaMobile)
        {
            using (Banco banco = new Banco(virgolaMobile))
            {
                // Ten monitor variables. Items 5 and 6 are the same on both kinds of board.
                List<double> variabili = banco.Variabili();
                Assert.Equal(10, variabili.Count);
                Assert.Equal(new double[] { 240, 35 }, variabili.Skip(5).Take(2));
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LeggiParametriConMinimiEMassimiARichiesta(bool virgolaMobile)
        {
            using (Banco banco = new Banco(virgolaMobile))
            {
                // Without LeggiMinimiMassimi, all four limit lists come back empty.
                MotorControllerLeggiParametri_Out senza = banco.Client.Ret<MotorControllerLeggiParametri_Out>(CmdMotorControl.CmdMotorControllerLeggiParametri, new MotorControllerLeggiParametri_In());
                Assert.Empty(senza.Minimi.Concat(senza.Massimi).Select(v => (double)v).Concat(senza.MinimiFloat).Concat(senza.MassimiFloat));
                MotorControllerLeggiParametri_Out con = banco.Client.Ret<MotorControllerLeggiParametri_Out>(CmdMotorControl.CmdMotorControllerLeggiParametri, new MotorControllerLeggiParametri_In { LeggiMinimiMassimi = true });
                Assert.True(con.Responso);
                // Each kind of board fills only its own lists. The lists of the other kind stay
                // empty.
                if (virgolaMobile)
                {
                    Assert.Equal(Parametri(true), con.ParametriFloat);
                    // Index 4 is one of the gains divided by 100, so its maximum here is 10 rather
                    // than an integer-board limit.
                    Assert.Equal(10, con.MassimiFloat[4]);
                    Assert.Equal(3600, con.MassimiFloat[18]);
                    Assert.Empty(con.Parametri);
                }
                else
                {
                    Assert.Equal(parametriIntera, con.Parametri.Select(v => (double)v));
                    Assert.Equal(new[] { 1, 100 }, con.Minimi.Take(2));
                    Assert.Equal(3600, con.Massimi[18]);
                    Assert.Empty(con.ParametriFloat);
                }
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ScriviParametriRileggeCioCheHaScritto(bool virgolaMobile)
        {
            using (Banco banco = new Banco(virgolaMobile))
            {
                // Each parameter is raised by 1.5. Both lists are filled, and the board uses the
                // one matching its kind.
                double[] nuovi = Parametri(virgolaMobile).Select(v => v + 1.5).ToArray();
                MotorControllerScriviParametri_In scrivi = new MotorControllerScriviParametri_In();
                // The integer list truncates the values, so the first parameter 4 becomes 5.5 and
                // then 5.
                scrivi.parametri = nuovi.Select(v => (int)v).ToList();
                scrivi.parametriFloat = nuovi.ToList();
                MotorControllerScriviParametri_Out riletti = banco.Client.Ret<MotorControllerScriviParametri_Out>(CmdMotorControl.CmdMotorControllerScriviParametri, scrivi);
                Assert.True(riletti.Responso);
                // The floating-point board stores single precision, so the expected values go
                // through float before comparing.
                if (virgolaMobile)
                    Assert.Equal(nuovi.Select(v => (double)(float)v), riletti.parametriFloat);
                else
                    Assert.Equal(scrivi.parametri, riletti.parametri);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ParametroCustomScrittoERiletto(bool virgolaMobile)
        {
            using (Banco banco = new Banco(virgolaMobile))
            {
                // Both the integer and the floating-point values are sent to address 100. The read
                // back below checks only the one matching the board.
                TSkMsg scritto = banco.Client.Invia(CmdMotorControl.CmdMotorControllerScriviParametroCustom, new MotorControllerScriviParametroCustom_In { indirizzo = 100, valore = -1234, valoreFloat = 12.5 });
                Assert.True(scritto.Response.Responso);
                MotorControllerLeggiParametroCustom_Out letto = banco.Client.Ret<MotorControllerLeggiParametroCustom_Out>(CmdMotorControl.CmdMotorControllerLeggiParametroCustom, new MotorControllerLeggiParametroCustom_In { indirizzo = 100 });
                Assert.True(letto.Responso);
                Assert.Equal(virgolaMobile ? 12.5 : -1234, virgolaMobile ? letto.valoreFloat : letto.valore);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SetRPMPortaIlMotoreAllaVelocita(bool virgolaMobile)
        {
            using (Banco banco = new Banco(virgolaMobile))
            {
                // The integer board takes velocita (1000) and the floating-point board takes
                // velocitaFloat (1000.5).
                Assert.True(banco.Client.Invia(CmdMotorControl.CmdMotorControllerSetRPM, new MotorControllerSetRPM_In { velocita = 1000, velocitaFloat = 1000.5 }).Response.Responso);
                double riferimento = virgolaMobile ? 1000.5 : 1000;
                // Variable 1 holds the reference as soon as the command returns. Variable 0
                // reaches it only over time, hence the 5 s wait.
                Assert.Equal(riferimento, banco.Variabili()[1]);
                Assert.True(Programma.Attendi(() => banco.Variabili()[0] == riferimento, 5000));
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SetPositionPortaIlMotoreAllaPosizione(bool virgolaMobile)
        {
            using (Banco banco = new Banco(virgolaMobile))
            {
                // Variable 3 takes the position reference at once, and variable 2 follows it
                // within 5 s.
                Assert.True(banco.Client.Invia(CmdMotorControl.CmdMotorControllerSetPosition, new MotorControllerSetPosition_In { Posizione = -90, PosizioneFloat = -90.25 }).Response.Responso);
                double riferimento = virgolaMobile ? -90.25 : -90;
                Assert.Equal(riferimento, banco.Variabili()[3]);
                Assert.True(Programma.Attendi(() => banco.Variabili()[2] == riferimento, 5000));
            }
        }

        [Fact]
        public void StartDemoAvviaLaDemo()
        {
            using (Banco banco = new Banco(false))
            {
                Assert.True(banco.Client.Invia(CmdMotorControl.CmdMotorControllerStartDemo).Response.Responso);
                List<double> variabili = banco.Variabili();
                // The demo sets a speed reference of 1500 and sets bit 1 (value 2) of variable 8.
                Assert.Equal(1500, variabili[1]);
                Assert.Equal(2, (int)variabili[8] & 2);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void StartMotorEChangeTuning(bool virgolaMobile)
        {
            using (Banco banco = new Banco(virgolaMobile))
            {
                // Both the integer and the floating-point gains are sent. The reply carries the
                // board's ten monitor variables in the list matching its kind.
                MotorControllerStartMotor_Out avvio = banco.Client.Ret<MotorControllerStartMotor_Out>(CmdMotorControl.CmdMotorControllerStartMotor, new MotorControllerStartMotor_In { kp = 100, ki = 20, cra = 5, kpFloat = 1.5, kiFloat = 0.25, craFloat = 0.5 });
                Assert.True(avvio.Responso);
                Assert.Equal(300, virgolaMobile ? avvio.variabiliFloat[1] : avvio.variabili[1]);
                Assert.Equal(10, virgolaMobile ? avvio.variabiliFloat.Count : avvio.variabili.Count);
                MotorControllerChangeTuning_Out tuning = banco.Client.Ret<MotorControllerChangeTuning_Out>(CmdMotorControl.CmdMotorControllerChangeTuning, new MotorControllerChangeTuning_In { kp = 110, ki = 22, cra = 5, kpFloat = 1.75, kiFloat = 0.5, craFloat = 0.5 });
                Assert.True(tuning.Responso);
                // Change tuning replies with the gains now in use: 110 and 22 on the integer
                // board, 1.75 and 0.25 on the floating-point board.
                Assert.Equal(virgolaMobile ? new[] { 1.75, 0.5 } : new double[] { 110, 22 }, virgolaMobile ? new[] { tuning.kpFloat, tuning.kiFloat } : new double[] { tuning.kp, tuning.ki });
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void StartMotorAutoRispondeConKpEKi(bool virgolaMobile)
        {
            using (Banco banco = new Banco(virgolaMobile))
            {
                // Automatic tuning takes longer than a plain request, so the reply is awaited for
                // up to 10 s.
                TSkMsg risposta = banco.Client.Invia(CmdMotorControl.CmdMotorControllerStartMotorAuto, null, 10000);
                MotorControllerStartMotorAuto_Out auto = Client.Leggi<MotorControllerStartMotorAuto_Out>(risposta);
                Assert.True(auto.Responso && risposta.Response.Responso);
                // The floating-point gains are rounded to five decimals because they pass through
                // single precision.
                Assert.Equal(virgolaMobile ? new[] { 1.8, 0.45 } : new double[] { 180, 45 }, virgolaMobile ? new[] { Math.Round(auto.kpFloat, 5), Math.Round(auto.kiFloat, 5) } : new double[] { auto.kp, auto.ki });
                // Once the tuning has replied, the server no longer marks a start as in progress.
                Assert.False(Server.instance.bc.motorOnStart);
            }
        }

        [Fact]
        public void StartMotorAutoUnaVoltaSolaEStopMotorLoFerma()
        {
            using (Banco banco = new Banco(false))
            {
                // The first request's reply is not awaited here. It is collected later by its ID.
                TSkMsg primo = banco.Client.Manda(CmdMotorControl.CmdMotorControllerStartMotorAuto);
                Assert.True(Programma.Attendi(() => Server.instance.bc.motorOnStart, 5000));
                // A second automatic start while the first is running is refused with an error
                // message.
                TSkMsg secondo = banco.Client.Invia(CmdMotorControl.CmdMotorControllerStartMotorAuto);
                Assert.False(secondo.Response.Responso);
                Assert.Equal("Start motor already running", secondo.Response.Errore);
                // Stop motor gets no reply of its own within 300 ms. Its effect shows in the first
                // request's final reply and in the board log.
                Assert.Null(banco.Client.Invia(CmdMotorControl.CmdMotorControllerStopMotor, null, 300));
                TSkMsg fine = banco.Client.Attendi(m => m.Risposta && m.ID == primo.ID, 5000);
                Assert.False(fine.Response.Responso);
                Assert.Equal("Start motor stopped", fine.Response.Errore);
                Assert.Contains("command 10", banco.Scheda.Log);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void IdentificazioneDelMotore(bool virgolaMobile)
        {
            using (Banco banco = new Banco(virgolaMobile))
            {
                // Identification also waits up to 10 s for its reply.
                TSkMsg risposta = banco.Client.Invia(CmdMotorControl.CmdMotorControllerStartMotorIdentification, null, 10000);
                MotorControllerStartMotorIdentification_Out identificazione = Client.Leggi<MotorControllerStartMotorIdentification_Out>(risposta);
                Assert.True(identificazione.Responso);
                // The floating-point board reports fl as 13.2, and the integer board as 13. Values
                // are rounded to four decimals to absorb single-precision error.
                double[] attesi = virgolaMobile ? new[] { 550, 990, 13.2 } : new double[] { 550, 990, 13 };
                double[] letti = virgolaMobile ? new[] { identificazione.rsFloat, identificazione.lsFloat, identificazione.flFloat } : new double[] { identificazione.rs, identificazione.ls, identificazione.fl };
                Assert.Equal(attesi, letti.Select(v => Math.Round(v, 4)));

                MotorControllerSetMotorIdentification_In imposta = new MotorControllerSetMotorIdentification_In { rs = 600, ls = 1000, fl = 14, rsFloat = 600, lsFloat = 1000, flFloat = 14 };
                // Setting the identification gets no reply within 500 ms, so the frame is checked
                // in the board log instead.
                Assert.Null(banco.Client.Invia(CmdMotorControl.CmdMotorControllerSetMotorIdentification, imposta, 500));
                // The bytes the board log must show for the values 600, 1000 and 14, in the
                // encoding of each kind of board. The regular expression below accepts any
                // address.
                string dati = virgolaMobile ? "00-00-16-44-00-00-7A-44-00-00-60-41" : "58-02-E8-03-0E-00";
                Assert.Matches("command 0B address [0-9]+ data " + dati, banco.Scheda.Log);
            }
        }

        [Fact]
        public void SetStateESetSel()
        {
            using (Banco banco = new Banco(false))
            {
                // The state goes to monitor variable 7 and the selection to variable 9.
                Assert.True(banco.Client.Invia(CmdMotorControl.CmdMotorControllerSetState, new MotorControllerSetState_In { Stato = 3 }).Response.Responso);
                Assert.True(banco.Client.Invia(CmdMotorControl.CmdMotorControllerSetSel, new MotorControllerSetSel_In { sel = 2 }).Response.Responso);
                List<double> variabili = banco.Variabili();
                Assert.Equal(3, variabili[7]);
                Assert.Equal(2, variabili[9]);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ReadOscilloscopeRendeLaVelocitaPercorsa(bool virgolaMobile)
        {
            using (Banco banco = new Banco(virgolaMobile))
            {
                banco.Client.Invia(CmdMotorControl.CmdMotorControllerSetRPM, new MotorControllerSetRPM_In { velocita = 1000, velocitaFloat = 1000 });
                // The result of this wait is not asserted. The check on the last sample below
                // fails anyway if the speed never arrives.
                Programma.Attendi(() => banco.Variabili()[0] == 1000, 5000);
                MotorControllerReadOscilloscope_Out oscilloscopio = banco.Client.Ret<MotorControllerReadOscilloscope_Out>(CmdMotorControl.CmdMotorControllerReadOscilloscope);
                Assert.True(oscilloscopio.Responso);
                // The trace contains the intermediate sample 500 and ends at the reached speed of
                // 1000.
                Assert.Contains((short)500, oscilloscopio.variabili);
                Assert.Equal(1000, oscilloscopio.variabili.Last());
            }
        }

        /// <summary>
        /// A board that answers with a bad checksum, or not at all, on the other side of a pair of
        /// pseudo-terminals.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void RichiestaRipetutaTentativiMassimiVoltepoiFallisce(bool risponde)
        {
            // Two linked pseudo-terminals. The BoardComunicator opens a, and the thread below
            // plays the board on b.
            string a = "/tmp/mc-test-a", b = "/tmp/mc-test-b";
            using (Process coppia = Process.Start("socat", "pty,link=" + a + ",raw,echo=0 pty,link=" + b + ",raw,echo=0"))
            {
                Assert.True(Programma.Attendi(() => File.Exists(a) && File.Exists(b), 5000));
                Thread.Sleep(300);
                SerialPort altro = new SerialPort(b, 115200);
                altro.Open();
                int richieste = 0;
                // Reads each request as four bytes and counts it. When risponde is set, it writes
                // back a four-byte reply; otherwise it stays silent. The loop ends when Close
                // makes Read throw, and the exception is swallowed.
                Thread scheda = new Thread(() =>
                {
                    try
                    {
                        byte[] buffer = new byte[5];
                        while (true)
                        {
                            int n = 0;
                            // Read may return fewer bytes than asked, so it loops until the four
                            // bytes of one request have arrived.
                            while (n < 4)
                                n += altro.Read(buffer, n, 4 - n);
                            richieste++;
                            if (risponde)
                                altro.Write(new byte[] { 0xA5, 0x01, 0x00, 0x00 }, 0, 4);
                        }
                    }
                    catch (Exception) { }
                });
                scheda.IsBackground = true;
                scheda.Start();
                BoardComunicator bc = new BoardComunicator();
                // With three attempts allowed, the board must see exactly three requests before
                // the connection is given up as failed.
                bc.TentativiMassimi = 3;
                Assert.False(bc.FindAndOpenCom(a));
                Assert.True(bc.ConnessioneFallita);
                Assert.Equal(3, richieste);
                altro.Close();
                coppia.Kill();
            }
        }
    }
}
