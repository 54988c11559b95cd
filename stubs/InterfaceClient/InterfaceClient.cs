// Stand-in for the interface movie's socket side: sends the commands typed on standard input over
// one connection to the program and prints what comes back. A line is an action name followed by
// field=value pairs of its _In type (lists comma-separated), e.g. "MotorControllerSetRPM velocita=500".
// A line it cannot build is reported on the console and not sent.
// Options: --host (127.0.0.1), --port (22760), --wait milliseconds to wait for replies (1500).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using TM.Util;
using TM.Util.TMSocketMessages;

namespace InterfaceClient
{
    /// <summary>
    /// Main reads the options in pairs, connects, and starts a background reader thread, then turns
    /// each input line into a TSkMsg from node (1,1). If a matching _In type exists, Imposta fills
    /// an instance of it by reflection and it goes in as the "Req" parameter; a line with no such
    /// type is sent with no parameter. Main writes the message under a lock on the stream, then
    /// waits on lockRisposte until the reader has recorded a frame with the same ID or the wait
    /// runs out. Leggi decodes frames and prints them through Stampa and StampaOggetto, then adds
    /// each frame's ID to the shared set and wakes the waiters. The chiusura flag keeps the reader
    /// silent once Main closes the socket.
    /// </summary>
    class InterfaceClient
    {
        static readonly Assembly comandi = typeof(MotorController.CmdMotorControl).Assembly;
        static readonly object lockRisposte = new object();
        static readonly HashSet<int> risposte = new HashSet<int>();
        static volatile bool chiusura = false;

        static void Main(string[] args)
        {
            string host = "127.0.0.1";
            int porta = 22760, attesa = 1500;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--host") host = args[i + 1];
                else if (args[i] == "--port") porta = int.Parse(args[i + 1]);
                else if (args[i] == "--wait") attesa = int.Parse(args[i + 1]);
            }
            TcpClient tcp = new TcpClient(host, porta);
            NetworkStream stream = tcp.GetStream();
            Thread lettore = new Thread(() => Leggi(stream));
            lettore.IsBackground = true;
            lettore.Start();

            string riga;
            while ((riga = Console.ReadLine()) != null)
            {
                string[] parti = riga.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parti.Length == 0 || parti[0].StartsWith("#"))
                    continue;
                TSkMsg msg = new TSkMsg();
                msg.Mittente = new TSkNodo(1, 1);
                msg.Comando.Azione = parti[0];
                msg.RichiediRisposta = true;
                Type tipoIn = comandi.GetType("MotorController.CmdClass." + parti[0] + "_In");
                try
                {
                    if (tipoIn != null)
                    {
                        object paramIn = Activator.CreateInstance(tipoIn);
                        for (int i = 1; i < parti.Length; i++)
                            Imposta(paramIn, parti[i], '=');
                        msg.Comando.addParam("Req").setClass((ITMExternalizable)paramIn);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Line not sent: " + riga + " (" + ex.Message + ")");
                    continue;
                }
                lock (stream)
                    msg.Scrivi(stream);
                lock (lockRisposte)
                {
                    DateTime fine = DateTime.Now.AddMilliseconds(attesa);
                    while (!risposte.Contains(msg.ID) && DateTime.Now < fine)
                        Monitor.Wait(lockRisposte, fine - DateTime.Now);
                }
            }
            Thread.Sleep(attesa);
            chiusura = true;
            tcp.Close();
        }

        // campo is a field, the separator and its value; the items of a list of objects are
        // comma-separated, each its fields as Field:value joined by ';'.
        static void Imposta(object obj, string campo, char separatore)
        {
            int pos = campo.IndexOf(separatore);
            PropertyInfo p = pos > 0 ? obj.GetType().GetProperty(campo.Substring(0, pos), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) : null;
            if (p == null)
                throw new ArgumentException("no field of " + obj.GetType().Name + " in '" + campo + "'");
            string testo = campo.Substring(pos + 1);
            if (p.PropertyType.IsGenericType)
            {
                IList lista = (IList)Activator.CreateInstance(p.PropertyType);
                Type elemento = p.PropertyType.GetGenericArguments()[0];
                foreach (string v in testo.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (typeof(ITMExternalizable).IsAssignableFrom(elemento))
                    {
                        object voce = Activator.CreateInstance(elemento);
                        foreach (string f in v.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                            Imposta(voce, f, ':');
                        lista.Add(voce);
                    }
                    else
                        lista.Add(Convert.ChangeType(v, elemento, CultureInfo.InvariantCulture));
                }
                p.SetValue(obj, lista, null);
            }
            else
                p.SetValue(obj, Convert.ChangeType(testo, p.PropertyType, CultureInfo.InvariantCulture), null);
        }

        static void Leggi(NetworkStream stream)
        {
            TSkMsg msg;
            try
            {
                while ((msg = TSkMsg.Leggi(stream)) != null)
                {
                    Stampa(msg);
                    lock (lockRisposte)
                    {
                        risposte.Add(msg.ID);
                        Monitor.PulseAll(lockRisposte);
                    }
                }
            }
            catch (Exception ex)
            {
                if (!chiusura)
                    Console.WriteLine("Connection: " + ex.Message);
            }
            if (!chiusura)
                Console.WriteLine("Connection closed");
        }

        static void Stampa(TSkMsg msg)
        {
            TSkParametri parametri = msg.Risposta ? (TSkParametri)msg.Response : msg.Comando;
            string nome = msg.Risposta ? "Ret" : "Req";
            string tipo = msg.Comando.Azione + (msg.Risposta ? "_Out" : "_In");
            Console.WriteLine(msg.Comando.Azione + (msg.Risposta ? ": Responso=" + msg.Response.Responso + " Errore=" + msg.Response.Errore : ""));
            TSkParam param = parametri.Parametri.Find(p => p.Nome == nome);
            Type t = comandi.GetType("MotorController.CmdClass." + tipo);
            if (param != null && param.Dati == null)
                Console.WriteLine("  " + nome + ": no object");
            else if (param != null && t != null)
            {
                object obj = Activator.CreateInstance(t);
                param.asClass((ITMExternalizable)obj);
                StampaOggetto(obj, "  ");
            }
        }

        static void StampaOggetto(object obj, string rientro)
        {
            foreach (PropertyInfo p in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                object valore = p.GetValue(obj, null);
                IList lista = valore as IList;
                if (lista != null && lista.Count > 0 && lista[0] is ITMExternalizable)
                {
                    Console.WriteLine(rientro + p.Name + ":");
                    for (int i = 0; i < lista.Count; i++)
                    {
                        Console.WriteLine(rientro + "  [" + i + "]");
                        StampaOggetto(lista[i], rientro + "    ");
                    }
                }
                else if (lista != null)
                {
                    string[] voci = new string[lista.Count];
                    for (int i = 0; i < lista.Count; i++)
                        voci[i] = Convert.ToString(lista[i], CultureInfo.InvariantCulture);
                    Console.WriteLine(rientro + p.Name + " = " + string.Join(", ", voci));
                }
                else if (valore is ITMExternalizable)
                {
                    Console.WriteLine(rientro + p.Name + ":");
                    StampaOggetto(valore, rientro + "  ");
                }
                else
                    Console.WriteLine(rientro + p.Name + " = " + Convert.ToString(valore, CultureInfo.InvariantCulture));
            }
        }
    }
}
