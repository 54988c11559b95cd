/*
 * Test harness that the test classes share. Programma runs the program's entry point on a thread
 * of its own in this process and waits for its window and socket server. Scheda runs the board
 * script behind a terminal path, and Client speaks the TSkMsg protocol to the service port and
 * keeps every message it receives. Banco puts these together and, when a mode is given, selects
 * and connects the board. The assembly attribute turns off parallel test runs, because each test
 * starts the program on the same fixed port and resets the static Server.instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TM.Util;
using TM.Util.TMSocketMessages;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MotorController.Tests
{
    /// <summary>
    /// The program started in this process through its own entry point, on a UI thread of its own.
    /// </summary>
    class Programma : IDisposable
    {
        public MainForm Form;
        public Thread Thread;
        /// <summary>
        /// The test host's base folder, which the program also uses to place its files.
        /// </summary>
        public static readonly string Cartella = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Five levels above the base folder, where stubs/Board/scheda.sh is looked up.
        /// </summary>
        public static readonly string Radice = Path.GetFullPath(Path.Combine(Cartella, "../../../../.."));

        public Programma(params string[] args)
        {
            // Cleared first so the wait below sees the new program's server and not one left over
            // from an earlier test.
            Server.instance = null;
            // The entry point runs on this thread, which becomes the window's UI thread; args is
            // passed as its one string[] parameter.
            Thread = new Thread(() => typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { args }));
            Thread.Start();
            // Waits up to 20 seconds for a MainForm in OpenForms and a server with its socket;
            // Form is assigned inside the condition.
            Assert.True(Attendi(() => (Form = Application.OpenForms.OfType<MainForm>().FirstOrDefault()) != null && Server.instance != null && Server.instance.skServer != null, 20000), "the window did not open");
        }

        /// <summary>
        /// Polls every 50 ms until the condition holds, and returns false once more than ms
        /// milliseconds have passed. The condition is always evaluated at least once, so with ms 0
        /// it still returns true if it already holds.
        /// </summary>
        public static bool Attendi(Func<bool> condizione, int ms)
        {
            Stopwatch orologio = Stopwatch.StartNew();
            while (!condizione())
            {
                if (orologio.ElapsedMilliseconds > ms)
                    return false;
                Thread.Sleep(50);
            }
            return true;
        }

        /// <summary>
        /// Reads a MainForm instance field by name, public or not; a wrong name makes GetField
        /// return null, and the call then throws.
        /// </summary>
        public T Campo<T>(string nome)
        {
            return (T)typeof(MainForm).GetField(nome, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(Form);
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it, since controls must only be touched
        /// there.
        /// </summary>
        public void Esegui(Action azione)
        {
            Form.Invoke(azione);
        }

        /// <summary>
        /// Waits for the file dialog the program opened, then fills in the file name and accepts it,
        /// or cancels it when file is null.
        /// </summary>
        public void Dialogo(string nomeDialogo, string file)
        {
            // Reads private fields of the FileDialog class in use (form, cancelButton,
            // fileNameComboBox, openSaveButton); a name it lacks makes the lookup throw.
            FileDialog dialogo = Campo<FileDialog>(nomeDialogo);
            Func<string, object> campo = n => typeof(FileDialog).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialogo);
            Form forma = (Form)campo("form");
            // The dialog opens only after the program handles the command, so its form is awaited
            // for up to 10 seconds.
            Assert.True(Attendi(() => forma.Visible, 10000), nomeDialogo + " did not open");
            Esegui(() =>
            {
                if (file == null)
                    ((Button)campo("cancelButton")).PerformClick();
                else
                {
                    ((ComboBox)campo("fileNameComboBox")).Text = file;
                    ((Button)campo("openSaveButton")).PerformClick();
                }
            });
        }

        public void Dispose()
        {
            // Closes the window on its own thread, then waits up to 15 seconds for the entry point
            // to return. Errors from Invoke are ignored, since the window may already be closing.
            if (Thread.IsAlive)
            {
                try { Esegui(() => Form.Close()); }
                catch (Exception) { }
                Thread.Join(15000);
            }
        }
    }

    /// <summary>
    /// The simulated board on a pseudo-terminal of its own (stubs/Board/scheda.sh).
    /// </summary>
    class Scheda : IDisposable
    {
        /// <summary>
        /// A random path under /tmp for the board's terminal; the constructor waits until it
        /// exists.
        /// </summary>
        public readonly string Porta = "/tmp/mc-test-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private Process processo;
        private StringBuilder log = new StringBuilder();

        public Scheda(bool virgolaMobile)
        {
            // Passes the path, plus --float for the floating-point board.
            ProcessStartInfo info = new ProcessStartInfo("bash", Path.Combine(Programma.Radice, "stubs/Board/scheda.sh") + " " + Porta + (virgolaMobile ? " --float" : ""));
            info.UseShellExecute = false;
            info.RedirectStandardError = true;
            processo = Process.Start(info);
            // Standard error lines arrive on another thread, so they are appended under a lock;
            // Log reads under the same lock.
            processo.ErrorDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            processo.BeginErrorReadLine();
            Assert.True(Programma.Attendi(() => File.Exists(Porta), 10000), "the board did not start");
            // Short pause after the path appears, before anything opens it.
            Thread.Sleep(300);
        }

        public string Log
        {
            get { lock (log) return log.ToString(); }
        }

        public void Dispose()
        {
            // Sends kill, which defaults to SIGTERM, to the bash process, then waits up to 5
            // seconds for it to end.
            Process.Start("kill", processo.Id.ToString()).WaitForExit();
            processo.WaitForExit(5000);
        }
    }

    /// <summary>
    /// A client of the program's socket service, as the interface movie is.
    /// </summary>
    class Client : IDisposable
    {
        private TcpClient tcp;
        private Stream stream;
        private List<TSkMsg> ricevuti = new List<TSkMsg>();
        public readonly TSkNodo Nodo;

        public Client(int idNodo = 1)
        {
            Nodo = new TSkNodo(1, idNodo);
            tcp = new TcpClient("127.0.0.1", 22760);
            stream = tcp.GetStream();
            // A background thread reads messages until Leggi returns null or the stream throws,
            // and stores them under a lock. Nothing is ever removed, so Attendi can match any
            // message since connecting, old ones included.
            Thread lettore = new Thread(() =>
            {
                try
                {
                    TSkMsg msg;
                    while ((msg = TSkMsg.Leggi(stream)) != null)
                        lock (ricevuti)
                            ricevuti.Add(msg);
                }
                catch (Exception) { }
            });
            lettore.IsBackground = true;
            lettore.Start();
        }

        /// <summary>
        /// Sends a command that asks for a reply, with Req set from req when given. The stream is
        /// locked so writes from different threads do not mix, and the sent message is returned so
        /// its ID can be matched to the reply.
        /// </summary>
        public TSkMsg Manda(string azione, ITMExternalizable req = null)
        {
            TSkMsg msg = new TSkMsg();
            msg.Mittente = Nodo;
            msg.Comando.Azione = azione;
            msg.RichiediRisposta = true;
            if (req != null)
                msg.Comando.addParam("Req").setClass(req);
            lock (stream)
                msg.Scrivi(stream);
            return msg;
        }

        /// <summary>
        /// Sends the command and returns its reply, or null when none came within ms.
        /// </summary>
        public TSkMsg Invia(string azione, ITMExternalizable req = null, int ms = 5000)
        {
            TSkMsg msg = Manda(azione, req);
            return Attendi(r => r.Risposta && r.ID == msg.ID, ms);
        }

        public TSkMsg Attendi(Func<TSkMsg, bool> condizione, int ms)
        {
            TSkMsg trovato = null;
            // Returns the first stored match, even one received before this call, or null after
            // ms.
            Programma.Attendi(() => { lock (ricevuti) return (trovato = ricevuti.FirstOrDefault(condizione)) != null; }, ms);
            return trovato;
        }

        public static T Leggi<T>(TSkMsg msg, string nome = "Ret") where T : ITMExternalizable, new()
        {
            // A reply's values are read from its Response and a command's from its Comando; nome
            // picks the parameter, "Ret" by default.
            TSkParametri parametri = msg.Risposta ? (TSkParametri)msg.Response : msg.Comando;
            T obj = new T();
            parametri.getParam(nome).asClass(obj);
            return obj;
        }

        public T Ret<T>(string azione, ITMExternalizable req = null) where T : CmdParamOut, new()
        {
            // Fails the test when no reply comes within Invia's default 5 seconds.
            TSkMsg risposta = Invia(azione, req);
            Assert.NotNull(risposta);
            return Leggi<T>(risposta);
        }

        public void Dispose()
        {
            tcp.Close();
        }
    }
}

namespace MotorController.Tests
{
    static class Driver
    {
        /// <summary>
        /// Run as a process of its own by a test, so that the program sees these command-line
        /// arguments: starts the program and plays the movie's updateFlashOcx request.
        /// </summary>
        static void Main(string[] args)
        {
            using (Programma programma = new Programma(args))
            {
                programma.Esegui(() => programma.Form.axShockwaveFlash1.RaiseFlashCall("<invoke name=\"updateFlashOcx\"/>"));
                Thread.Sleep(2000);
                Console.WriteLine(programma.Thread.IsAlive ? "window open" : "window closed");
            }
        }
    }
}

namespace MotorController.Tests
{
    /// <summary>
    /// The program, a client and, for a board kind, the simulated board selected and connected.
    /// </summary>
    class Banco : IDisposable
    {
        public Programma Programma;
        public Client Client;
        public Scheda Scheda;

        /// <summary>
        /// With null no board is started. Otherwise the board is started, selected, connected and
        /// checked to be in the requested mode. On any failure, whatever was started is disposed
        /// before the exception is rethrown, because the caller's using never receives the object.
        /// </summary>
        public Banco(bool? virgolaMobile = null)
        {
            Programma = new Programma();
            try
            {
                Client = new Client();
                if (virgolaMobile == null)
                    return;
                Scheda = new Scheda(virgolaMobile.Value);
                Assert.True(Seleziona().Responso);
                Assert.True(Connetti(Scheda.Porta).Connesso);
                Assert.Equal(virgolaMobile.Value, Server.instance.bc.FloatingPointVersion);
            }
            catch (Exception)
            {
                Dispose();
                throw;
            }
        }

        public CmdClass.MotorControllerSelectBoard_Out Seleziona(string nome = "MotorBoard")
        {
            return Client.Ret<CmdClass.MotorControllerSelectBoard_Out>(CmdMotorControl.CmdMotorControllerSelectBoard, new CmdClass.MotorControllerSelectBoard_In { FileSetup = nome });
        }

        /// <summary>
        /// Asks for the connection, then asks its state until it is made or has failed.
        /// </summary>
        public CmdClass.MotorControllerIsConnessoToBoard_Out Connetti(string porta)
        {
            // The first request, with Retry and the port, starts the connection and must report it
            // in progress. Later requests with empty fields only ask for the state, and are polled
            // for up to 30 seconds.
            CmdClass.MotorControllerIsConnessoToBoard_Out stato = Client.Ret<CmdClass.MotorControllerIsConnessoToBoard_Out>(CmdMotorControl.CmdMotorControllerIsConnessoToBoard, new CmdClass.MotorControllerIsConnessoToBoard_In { Retry = true, SerialPort = porta });
            Assert.True(stato.ConnessioneInCorso);
            Programma.Attendi(() =>
            {
                stato = Client.Ret<CmdClass.MotorControllerIsConnessoToBoard_Out>(CmdMotorControl.CmdMotorControllerIsConnessoToBoard, new CmdClass.MotorControllerIsConnessoToBoard_In());
                return stato.Connesso || stato.ConnessioneFallita;
            }, 30000);
            // Returns the last state seen, even when 30 seconds passed with neither flag set.
            return stato;
        }

        public List<double> Variabili()
        {
            CmdClass.MotorControllerLeggiVariabili_Out variabili = Client.Ret<CmdClass.MotorControllerLeggiVariabili_Out>(CmdMotorControl.CmdMotorControllerLeggiVariabili);
            Assert.True(variabili.Responso);
            // Integer values are widened to double so callers compare a single list type.
            return Server.instance.bc.FloatingPointVersion ? variabili.VariabiliFloat : variabili.Variabili.Select(v => (double)v).ToList();
        }

        public void Dispose()
        {
            // Client is null when its connection failed in the constructor, and Scheda is null
            // when no board was asked for.
            if (Client != null)
                Client.Dispose();
            Programma.Dispose();
            if (Scheda != null)
                Scheda.Dispose();
        }
    }
}
