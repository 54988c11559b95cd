// Serial protocol to the motor board.
//
// Frame, both ways: 0xA5, command, data length n, n data bytes, checksum (low byte of the sum of
// every byte before it). The board answers each request with a frame of the same command; a
// request whose answer is missing, late or has a bad checksum is sent again, TentativiMassimi
// times in all. Data are little-endian: addresses UInt16, counts one byte, values Int16 on an
// integer board or 4-byte floats on a floating-point board.
// Commands (request data -> answer data):
//   0x01 version                     -> UInt16 version, byte flags (bit 0: floating point),
//                                       byte number of parameters, byte number of monitor values
//   0x02 read       address, count   -> values
//   0x03 write      address, values  -> nothing
//   0x04 minima, 0x05 maxima  address, count -> values
//   0x06 state Int16, 0x07 selection Int32, 0x08 demo, 0x0D start auto-tuning,
//   0x0E start identification, 0x10 stop -> nothing
//   0x09 start motor  kp, ki, cra    -> monitor values
//   0x0A tuning       kp, ki, cra    -> kp, ki
//   0x0B identification rs, ls, fl   -> rs, ls, fl
//   0x0C oscilloscope                -> samples
//   0x0F poll                        -> byte 0 while running; 1 and the results (kp, ki after
//                                       auto-tuning, rs, ls, fl after identification) when done
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Threading;
using TM.Tools;
using TM.Util.TMSocketMessages;

namespace MotorController
{
    public class BoardComunicator
    {
        private const byte INIZIO_FRAME = 0xA5;
        private const byte CMD_VERSIONE = 0x01;
        private const byte CMD_LEGGI = 0x02;
        private const byte CMD_SCRIVI = 0x03;
        private const byte CMD_MINIMI = 0x04;
        private const byte CMD_MASSIMI = 0x05;
        private const byte CMD_STATO = 0x06;
        private const byte CMD_SEL = 0x07;
        private const byte CMD_DEMO = 0x08;
        private const byte CMD_START_MOTOR = 0x09;
        private const byte CMD_TUNING = 0x0A;
        private const byte CMD_IDENTIFICAZIONE = 0x0B;
        private const byte CMD_OSCILLOSCOPIO = 0x0C;
        private const byte CMD_START_AUTO = 0x0D;
        private const byte CMD_START_IDENTIFICAZIONE = 0x0E;
        private const byte CMD_STATO_AVVIO = 0x0F;
        private const byte CMD_STOP = 0x10;
        private const int TIMEOUT_MS = 300;
        private const int INTERVALLO_STATO_AVVIO_MS = 200;

        public string PortaSeriale = "";
        public int BaudRate = 115200;
        public int TentativiMassimi = 3;
        public int OffsetParametri = 0;
        public int OffsetOutput = 66;
        public int OffsetOutputPosition = 67;
        public int OffsetMonitor = 65;

        public volatile bool ConnessioneStabilita = false;
        public volatile bool ConnessioneInCorso = false;
        public volatile bool ConnessioneFallita = false;
        public int VersioneBoard = 0;
        public bool FloatingPointVersion = false;
        public volatile bool motorOnStart = false;
        public volatile bool stopStartMotor = false;

        public object[] bufferParametri = new object[0];
        public object[] bufferParametriMin = new object[0];
        public object[] bufferParametriMax = new object[0];
        public object[] bufferVariabili = new object[0];

        private int numeroParametri = 0;
        private int numeroVariabili = 0;
        private SerialPort porta = null;
        private object lockPorta = new object();

        public bool SerialeAperta
        {
            get { return porta != null && porta.IsOpen; }
        }

        /// <summary>
        /// Tries the given port, then PortaSeriale, then every port of the system: the first that
        /// answers the version request is the board.
        /// </summary>
        public bool FindAndOpenCom(string port)
        {
            ConnessioneFallita = false;
            ConnessioneInCorso = true;
            List<string> porte = new List<string>();
            porte.Add(port);
            porte.Add(PortaSeriale);
            porte.AddRange(SerialPort.GetPortNames());
            List<string> provate = new List<string>();
            foreach (string nome in porte)
            {
                if (string.IsNullOrEmpty(nome) || provate.Contains(nome))
                    continue;
                provate.Add(nome);
                if (apriPorta(nome))
                {
                    PortaSeriale = nome;
                    ConnessioneStabilita = true;
                    break;
                }
            }
            ConnessioneInCorso = false;
            ConnessioneFallita = !ConnessioneStabilita;
            return ConnessioneStabilita;
        }

        private bool apriPorta(string nome)
        {
            try
            {
                porta = new SerialPort(nome, BaudRate);
                porta.ReadTimeout = TIMEOUT_MS;
                porta.WriteTimeout = TIMEOUT_MS;
                porta.Open();
                byte[] versione = scambio(CMD_VERSIONE, new byte[0]);
                if (versione != null && versione.Length >= 5)
                {
                    VersioneBoard = BitConverter.ToUInt16(versione, 0);
                    FloatingPointVersion = (versione[2] & 1) != 0;
                    numeroParametri = versione[3];
                    numeroVariabili = versione[4];
                    return true;
                }
            }
            catch (Exception ex)
            {
                TM_Log.Log("Port " + nome + ": " + ex.Message);
            }
            ChiudiPortaSeriale();
            return false;
        }

        public void ChiudiPortaSeriale()
        {
            lock (lockPorta)
            {
                try
                {
                    if (porta != null)
                        porta.Close();
                }
                catch (Exception ex)
                {
                    TM_Log.traceException(ex);
                }
                porta = null;
                ConnessioneStabilita = false;
            }
        }

        #region Frame
        private static byte[] componiFrame(byte comando, byte[] dati)
        {
            byte[] frame = new byte[dati.Length + 4];
            frame[0] = INIZIO_FRAME;
            frame[1] = comando;
            frame[2] = (byte)dati.Length;
            Array.Copy(dati, 0, frame, 3, dati.Length);
            frame[frame.Length - 1] = checksum(frame, frame.Length - 1);
            return frame;
        }

        private static byte checksum(byte[] dati, int lunghezza)
        {
            int somma = 0;
            for (int i = 0; i < lunghezza; i++)
                somma += dati[i];
            return (byte)somma;
        }

        /// <summary>
        /// Reads one frame; null when its checksum or command is wrong. A missing byte throws
        /// TimeoutException.
        /// </summary>
        private byte[] leggiFrame(byte comando)
        {
            while (porta.ReadByte() != INIZIO_FRAME)
            {
            }
            byte[] frame = new byte[3];
            frame[0] = INIZIO_FRAME;
            frame[1] = (byte)porta.ReadByte();
            frame[2] = (byte)porta.ReadByte();
            Array.Resize(ref frame, frame[2] + 4);
            for (int i = 3; i < frame.Length; i++)
                frame[i] = (byte)porta.ReadByte();
            if (frame[1] != comando || frame[frame.Length - 1] != checksum(frame, frame.Length - 1))
                return null;
            byte[] dati = new byte[frame[2]];
            Array.Copy(frame, 3, dati, 0, dati.Length);
            return dati;
        }

        /// <summary>
        /// One request and its answer, sent up to TentativiMassimi times; null when every attempt
        /// failed.
        /// </summary>
        private byte[] scambio(byte comando, byte[] dati)
        {
            lock (lockPorta)
            {
                byte[] frame = componiFrame(comando, dati);
                for (int tentativo = 0; tentativo < TentativiMassimi && SerialeAperta; tentativo++)
                {
                    try
                    {
                        porta.DiscardInBuffer();
                        porta.Write(frame, 0, frame.Length);
                        byte[] risposta = leggiFrame(comando);
                        if (risposta != null)
                            return risposta;
                        TM_Log.Log("Bad answer to command " + comando, TM_Log.ETipoLog.Errore, "BOARD");
                    }
                    catch (Exception ex) when (ex is TimeoutException || ex is IOException)
                    {
                        TM_Log.Log("No answer to command " + comando + ": " + ex.Message, TM_Log.ETipoLog.Errore, "BOARD");
                    }
                }
                return null;
            }
        }
        #endregion

        #region Valori
        private int dimensioneValore
        {
            get { return FloatingPointVersion ? 4 : 2; }
        }

        private byte[] inBytes(params object[] valori)
        {
            MemoryStream dati = new MemoryStream();
            foreach (object valore in valori)
            {
                byte[] b = FloatingPointVersion ? BitConverter.GetBytes(Convert.ToSingle(valore)) : BitConverter.GetBytes(Convert.ToInt16(valore));
                dati.Write(b, 0, b.Length);
            }
            return dati.ToArray();
        }

        private object[] inValori(byte[] dati, int inizio)
        {
            object[] valori = new object[(dati.Length - inizio) / dimensioneValore];
            for (int i = 0; i < valori.Length; i++)
            {
                int posizione = inizio + i * dimensioneValore;
                valori[i] = FloatingPointVersion ? (object)BitConverter.ToSingle(dati, posizione) : (object)BitConverter.ToInt16(dati, posizione);
            }
            return valori;
        }

        private static byte[] indirizzo(int indirizzo, params byte[] seguito)
        {
            byte[] dati = new byte[2 + seguito.Length];
            dati[0] = (byte)indirizzo;
            dati[1] = (byte)(indirizzo >> 8);
            seguito.CopyTo(dati, 2);
            return dati;
        }

        /// <summary>
        /// Reads quanti values from inizio into valori, which stays as it was when the board fails.
        /// </summary>
        private bool leggi(byte comando, int inizio, int quanti, ref object[] valori)
        {
            object[] letti;
            if (!this.comando(comando, indirizzo(inizio, (byte)quanti), out letti))
                return false;
            valori = letti;
            return true;
        }

        private bool scrivi(int inizio, params object[] valori)
        {
            return scambio(CMD_SCRIVI, indirizzo(inizio, inBytes(valori))) != null;
        }

        private bool comando(byte comando, byte[] dati, out object[] valori)
        {
            byte[] risposta = scambio(comando, dati);
            valori = risposta == null ? null : inValori(risposta, 0);
            return risposta != null;
        }
        #endregion

        public bool LetturaParametri()
        {
            return leggi(CMD_LEGGI, OffsetParametri, numeroParametri, ref bufferParametri);
        }

        public bool LetturaMinimi()
        {
            return leggi(CMD_MINIMI, OffsetParametri, numeroParametri, ref bufferParametriMin);
        }

        public bool LetturaMassimi()
        {
            return leggi(CMD_MASSIMI, OffsetParametri, numeroParametri, ref bufferParametriMax);
        }

        public bool LetturaVariabili()
        {
            return leggi(CMD_LEGGI, OffsetMonitor, numeroVariabili, ref bufferVariabili);
        }

        public bool ScritturaParametri(object[] parametri)
        {
            return scrivi(OffsetParametri, parametri);
        }

        public bool LeggiParametroCustom(int indirizzo, out object valore)
        {
            object[] valori = inValori(new byte[dimensioneValore], 0);
            bool letto = leggi(CMD_LEGGI, indirizzo, 1, ref valori);
            valore = valori[0];
            return letto;
        }

        public bool ScriviParametroCustom(int indirizzo, object valore)
        {
            return scrivi(indirizzo, valore);
        }

        public bool SetRPM(object velocita)
        {
            return scrivi(OffsetOutput, velocita);
        }

        public bool SetPosition(object posizione)
        {
            return scrivi(OffsetOutputPosition, posizione);
        }

        public bool SetState(short stato)
        {
            return scambio(CMD_STATO, BitConverter.GetBytes(stato)) != null;
        }

        public bool SetSel(int sel)
        {
            return scambio(CMD_SEL, BitConverter.GetBytes(sel)) != null;
        }

        public bool StartDemo()
        {
            return scambio(CMD_DEMO, new byte[0]) != null;
        }

        public bool StartMotor(object kp, object ki, object cra, out object[] variabili)
        {
            return comando(CMD_START_MOTOR, inBytes(kp, ki, cra), out variabili);
        }

        public bool ChangeTuning(object kp, object ki, object cra, out object[] valori)
        {
            return comando(CMD_TUNING, inBytes(kp, ki, cra), out valori);
        }

        public bool SetMotorIdentification(object rs, object ls, object fl, out object[] valori)
        {
            return comando(CMD_IDENTIFICAZIONE, inBytes(rs, ls, fl), out valori);
        }

        public bool ReadOscilloscope(out object[] campioni)
        {
            return comando(CMD_OSCILLOSCOPIO, new byte[0], out campioni);
        }

        /// <summary>
        /// Runs on Server's thread: auto-tuning on the board, then the answer to msg with kp and ki.
        /// </summary>
        public void StartMotorAuto(TSkMsg msg)
        {
            CmdClass.MotorControllerStartMotorAuto_Out paramOut = new CmdClass.MotorControllerStartMotorAuto_Out();
            object[] risultati = attendiAvvio(CMD_START_AUTO, paramOut);
            if (risultati != null && FloatingPointVersion)
            {
                paramOut.kpFloat = Convert.ToDouble(risultati[0]);
                paramOut.kiFloat = Convert.ToDouble(risultati[1]);
            }
            else if (risultati != null)
            {
                paramOut.kp = (Int16)risultati[0];
                paramOut.ki = (Int16)risultati[1];
            }
            rispondi(msg, paramOut);
        }

        /// <summary>
        /// Runs on Server's thread: motor identification on the board, then the answer to msg with
        /// rs, ls and fl.
        /// </summary>
        public void StartMotorIdentification(TSkMsg msg)
        {
            CmdClass.MotorControllerStartMotorIdentification_Out paramOut = new CmdClass.MotorControllerStartMotorIdentification_Out();
            object[] risultati = attendiAvvio(CMD_START_IDENTIFICAZIONE, paramOut);
            if (risultati != null && FloatingPointVersion)
            {
                paramOut.rsFloat = Convert.ToDouble(risultati[0]);
                paramOut.lsFloat = Convert.ToDouble(risultati[1]);
                paramOut.flFloat = Convert.ToDouble(risultati[2]);
            }
            else if (risultati != null)
            {
                paramOut.rs = (Int16)risultati[0];
                paramOut.ls = (Int16)risultati[1];
                paramOut.fl = (Int16)risultati[2];
            }
            rispondi(msg, paramOut);
        }

        /// <summary>
        /// Starts the procedure and polls the board until it ends, fails or stopStartMotor is set;
        /// motorOnStart is true meanwhile.
        /// </summary>
        private object[] attendiAvvio(byte comandoAvvio, CmdParamOut paramOut)
        {
            motorOnStart = true;
            stopStartMotor = false;
            try
            {
                if (scambio(comandoAvvio, new byte[0]) == null)
                {
                    paramOut.Errore = "Board not answering";
                    return null;
                }
                while (true)
                {
                    Thread.Sleep(INTERVALLO_STATO_AVVIO_MS);
                    if (stopStartMotor)
                    {
                        scambio(CMD_STOP, new byte[0]);
                        paramOut.Errore = "Start motor stopped";
                        return null;
                    }
                    byte[] stato = scambio(CMD_STATO_AVVIO, new byte[0]);
                    if (stato == null || stato.Length == 0)
                    {
                        paramOut.Errore = "Board not answering";
                        return null;
                    }
                    if (stato[0] != 0)
                    {
                        paramOut.Responso = true;
                        return inValori(stato, 1);
                    }
                }
            }
            finally
            {
                motorOnStart = false;
            }
        }

        private static void rispondi(TSkMsg msg, CmdParamOut paramOut)
        {
            try
            {
                msg.Response.addParam("Ret").setClass(paramOut);
                msg.Response.Responso = paramOut.Responso;
                msg.Response.Errore = paramOut.Errore;
                msg.SendResponse();
            }
            catch (Exception ex)
            {
                TM_Log.traceException(ex);
            }
        }
    }
}
