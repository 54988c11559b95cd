// Stand-in for the TM library (TM.Util.TMSocketMessages): socket messages between nodes and the TCP
// server that carries them. Only what the program calls, plus the public frame encoding that the
// interface client stand-in and the tests use.
//
// Frame: int length, then the message, all written with TMDataOutput:
//   int ID, bool Risposta, bool RichiediRisposta, Mittente and Destinatario (byte TipoNodo, int IDNodo),
//   Comando (string Azione, parameters), Response (bool Responso, string Errore, parameters).
// Parameters: int count, then for each string name, bool holds-object and, if so, int length and
// the bytes that the object's writeExternal wrote.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TM.Util.TMSocketMessages
{
    /// <summary>
    /// TSkConnectionServer accepts TCP clients on a background thread and reads each client on its
    /// own thread. It tags every decoded TSkMsg with the server and the client it came from, then
    /// passes it to OnNewMessage. SendResponse sends the same message object, and so its ID, back
    /// to that client. Send, used with CreateMsg, routes by Destinatario instead, matching it
    /// against the node each client last named as Mittente. Parameters hold objects as the bytes
    /// writeExternal produced, and CmdParamOut.Clone copies through the same round trip. Writes to
    /// a client are serialized by locking it. Dispose closes every client and stops the disconnect
    /// event from firing.
    /// </summary>
    public class CmdParamOut : ITMExternalizable, ITMCloneable
    {
        protected bool fResponso;
        protected string fErrore = "";

        public virtual bool Responso
        {
            get { return fResponso; }
            set { fResponso = value; }
        }

        public virtual string Errore
        {
            get { return fErrore; }
            set { fErrore = value; }
        }

        public virtual void Clear()
        {
            fResponso = false;
            fErrore = "";
        }

        public virtual void Clone(object dest)
        {
            MemoryStream stream = new MemoryStream();
            writeExternal(new TMDataOutput(stream));
            stream.Position = 0;
            ((CmdParamOut)dest).readExternal(new TMDataInput(stream));
        }

        public virtual bool Equals(CmdParamOut obj)
        {
            if ((object)obj == null)
                return false;
            return Responso == obj.Responso && Errore == obj.Errore;
        }

        public virtual void writeExternal(TMDataOutput output)
        {
            output.writeBool(Responso);
            output.writeString(Errore);
        }

        public virtual void readExternal(TMDataInput input)
        {
            fResponso = input.readBool();
            fErrore = input.readString();
        }
    }

    public class TSkNodo
    {
        public byte TipoNodo { get; set; }
        public int IDNodo { get; set; }

        public TSkNodo(byte tipoNodo, int idNodo)
        {
            TipoNodo = tipoNodo;
            IDNodo = idNodo;
        }

        public bool Uguale(TSkNodo altro)
        {
            return altro != null && altro.TipoNodo == TipoNodo && altro.IDNodo == IDNodo;
        }
    }

    /// <summary>
    /// A named parameter: the bytes an object wrote with writeExternal, or none (Dati null).
    /// </summary>
    public class TSkParam
    {
        public string Nome { get; private set; }
        public byte[] Dati { get; set; }

        public TSkParam(string nome)
        {
            Nome = nome;
        }

        public void setClass(ITMExternalizable obj)
        {
            if (obj == null)
            {
                Dati = null;
                return;
            }
            MemoryStream stream = new MemoryStream();
            obj.writeExternal(new TMDataOutput(stream));
            Dati = stream.ToArray();
        }

        public void asClass(ITMExternalizable obj)
        {
            if (Dati == null)
                throw new InvalidOperationException("Parameter '" + Nome + "' holds no object");
            obj.readExternal(new TMDataInput(new MemoryStream(Dati)));
        }
    }

    public class TSkParametri
    {
        public List<TSkParam> Parametri = new List<TSkParam>();

        public TSkParam addParam(string nome)
        {
            Parametri.RemoveAll(p => p.Nome == nome);
            TSkParam param = new TSkParam(nome);
            Parametri.Add(param);
            return param;
        }

        public TSkParam getParam(string nome)
        {
            TSkParam param = Parametri.Find(p => p.Nome == nome);
            if (param == null)
                throw new KeyNotFoundException("Missing parameter '" + nome + "'");
            return param;
        }

        internal void scriviParametri(TMDataOutput output)
        {
            output.writeInt(Parametri.Count);
            foreach (TSkParam p in Parametri)
            {
                output.writeString(p.Nome);
                output.writeBool(p.Dati != null);
                if (p.Dati != null)
                {
                    output.writeInt(p.Dati.Length);
                    foreach (byte b in p.Dati)
                        output.writeByte(b);
                }
            }
        }

        internal void leggiParametri(TMDataInput input)
        {
            Parametri.Clear();
            int quanti = input.readInt();
            for (int i = 0; i < quanti; i++)
            {
                TSkParam p = addParam(input.readString());
                if (input.readBool())
                {
                    p.Dati = new byte[input.readInt()];
                    for (int j = 0; j < p.Dati.Length; j++)
                        p.Dati[j] = input.readByte();
                }
            }
        }
    }

    public class TSkComando : TSkParametri
    {
        public string Azione = "";
    }

    public class TSkRisposta : TSkParametri
    {
        public bool Responso;
        public string Errore = "";
    }

    public class TSkMsg
    {
        private static int ultimoID = 0;

        public int ID;
        public bool Risposta;
        public bool RichiediRisposta;
        public TSkNodo Mittente = new TSkNodo(0, 0);
        public TSkNodo Destinatario = new TSkNodo(0, 0);
        public TSkComando Comando = new TSkComando();
        public TSkRisposta Response = new TSkRisposta();

        // The connection that sends this message, and for a received message the peer it came from.
        internal TSkConnectionBase connessione;
        internal object origine;

        public TSkMsg()
        {
            ID = Interlocked.Increment(ref ultimoID);
        }

        public bool Send()
        {
            return connessione != null && connessione.Invia(this, null);
        }

        /// <summary>
        /// Sends this message back, marked as the reply, to the peer it came from.
        /// </summary>
        public void SendResponse()
        {
            Risposta = true;
            RichiediRisposta = false;
            if (connessione == null || !connessione.Invia(this, origine))
                throw new IOException("The sender of '" + Comando.Azione + "' is no longer connected");
        }

        public void Scrivi(Stream stream)
        {
            MemoryStream corpo = new MemoryStream();
            TMDataOutput output = new TMDataOutput(corpo);
            output.writeInt(ID);
            output.writeBool(Risposta);
            output.writeBool(RichiediRisposta);
            output.writeByte(Mittente.TipoNodo);
            output.writeInt(Mittente.IDNodo);
            output.writeByte(Destinatario.TipoNodo);
            output.writeInt(Destinatario.IDNodo);
            output.writeString(Comando.Azione);
            Comando.scriviParametri(output);
            output.writeBool(Response.Responso);
            output.writeString(Response.Errore);
            Response.scriviParametri(output);

            MemoryStream frame = new MemoryStream();
            new TMDataOutput(frame).writeInt((int)corpo.Length);
            corpo.WriteTo(frame);
            frame.WriteTo(stream);
            stream.Flush();
        }

        /// <summary>
        /// Reads one frame; null when the stream ends before a new frame starts.
        /// </summary>
        public static TSkMsg Leggi(Stream stream)
        {
            TMDataInput input = new TMDataInput(stream);
            try
            {
                input.readInt();
            }
            catch (EndOfStreamException)
            {
                return null;
            }
            TSkMsg msg = new TSkMsg();
            msg.ID = input.readInt();
            msg.Risposta = input.readBool();
            msg.RichiediRisposta = input.readBool();
            msg.Mittente = new TSkNodo(input.readByte(), input.readInt());
            msg.Destinatario = new TSkNodo(input.readByte(), input.readInt());
            msg.Comando.Azione = input.readString();
            msg.Comando.leggiParametri(input);
            msg.Response.Responso = input.readBool();
            msg.Response.Errore = input.readString();
            msg.Response.leggiParametri(input);
            return msg;
        }
    }

    public abstract class TSkConnectionBase : IDisposable
    {
        public class ConnectionEventArgs : EventArgs
        {
        }

        public class NewMessageArgs : EventArgs
        {
            public TSkMsg Messaggio;
        }

        public delegate void ConnectionEventHandler(object sender, ConnectionEventArgs e);
        public delegate void NewMessageHandler(object sender, NewMessageArgs e);

        public event ConnectionEventHandler AfterClientDisconnect;
        public event NewMessageHandler OnNewMessage;

        /// <summary>
        /// This connection's own node, the Mittente of the messages it creates.
        /// </summary>
        public TSkNodo Nodo = new TSkNodo(0, 0);

        /// <summary>
        /// Writes msg to the given peer, or, with none, to the peer whose node is msg.Destinatario.
        /// </summary>
        internal abstract bool Invia(TSkMsg msg, object peer);

        protected void NuovoMessaggio(TSkMsg msg)
        {
            NewMessageHandler handler = OnNewMessage;
            if (handler != null)
                handler(this, new NewMessageArgs { Messaggio = msg });
        }

        protected void ClientDisconnesso()
        {
            ConnectionEventHandler handler = AfterClientDisconnect;
            if (handler != null)
                handler(this, new ConnectionEventArgs());
        }

        public abstract void Dispose();
    }

    public class TSkConnectionServer : TSkConnectionBase
    {
        private class Client
        {
            public TcpClient tcp;
            public Stream stream;
            public TSkNodo nodo;
        }

        private TcpListener listener;
        private List<Client> clients = new List<Client>();
        private volatile bool chiuso = false;

        public TSkConnectionServer(byte tipoNodo, int idNodo, int riservato1, int riservato2, int porta)
        {
            Nodo = new TSkNodo(tipoNodo, idNodo);
            listener = new TcpListener(IPAddress.Any, porta);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            Thread thread = new Thread(accetta);
            thread.IsBackground = true;
            thread.Start();
        }

        private void accetta()
        {
            while (!chiuso)
            {
                try
                {
                    Client client = new Client();
                    client.tcp = listener.AcceptTcpClient();
                    client.stream = client.tcp.GetStream();
                    lock (clients)
                        clients.Add(client);
                    Thread thread = new Thread(() => leggi(client));
                    thread.IsBackground = true;
                    thread.Start();
                }
                catch (Exception)
                {
                    if (!chiuso)
                        Thread.Sleep(100);
                }
            }
        }

        private void leggi(Client client)
        {
            try
            {
                TSkMsg msg;
                while (!chiuso && (msg = TSkMsg.Leggi(client.stream)) != null)
                {
                    client.nodo = msg.Mittente;
                    msg.connessione = this;
                    msg.origine = client;
                    NuovoMessaggio(msg);
                }
            }
            catch (Exception)
            {
            }
            lock (clients)
                clients.Remove(client);
            client.tcp.Close();
            if (!chiuso)
                ClientDisconnesso();
        }

        internal override bool Invia(TSkMsg msg, object peer)
        {
            Client client = peer as Client;
            if (client == null)
            {
                lock (clients)
                    client = clients.Find(c => msg.Destinatario.Uguale(c.nodo));
                if (client == null)
                    return false;
            }
            try
            {
                lock (client)
                    msg.Scrivi(client.stream);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override void Dispose()
        {
            chiuso = true;
            listener.Stop();
            lock (clients)
            {
                foreach (Client c in clients)
                    c.tcp.Close();
                clients.Clear();
            }
        }
    }

    public class TSkCommandManager
    {
        public static byte DefaultDestinationTipoNodo = 0;
        public static int DefaultDestinationIdNodo = 0;

        /// <summary>
        /// The base handles no action; a derived manager takes the ones it knows.
        /// </summary>
        public virtual bool ElaboraMessaggi(TSkMsg msg)
        {
            return false;
        }

        /// <summary>
        /// A message from the socket's own node to the given node. CmdData is not carried.
        /// </summary>
        public static TSkMsg CreateMsg(byte NodeType, int NodeId, string azione, Dictionary<string, object> CmdData, TSkConnectionBase Socket)
        {
            TSkMsg msg = new TSkMsg();
            msg.connessione = Socket;
            if (Socket != null)
                msg.Mittente = Socket.Nodo;
            msg.Destinatario = new TSkNodo(NodeType, NodeId);
            msg.Comando.Azione = azione;
            return msg;
        }
    }
}
