// Stand-in for the motor board (a device): a simulated board that reads the frames of
// src/BoardComunicator.cs on standard input and answers on standard output, for socat to join to
// a pseudo-terminal. "--float" makes it a floating-point board. Each request is logged on stderr.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MotorBoard
{
    class Board
    {
        const int MONITOR = 65, RIFERIMENTO_VELOCITA = 66, RIFERIMENTO_POSIZIONE = 67;
        const int CAMPIONI_OSCILLOSCOPIO = 32, INTERROGAZIONI_AVVIO = 3;

        // Default, minimum and maximum of each parameter; floating point boards divide the gains by 100.
        static readonly int[,] PARAMETRI = {
            { 4, 1, 12 }, { 2000, 100, 5000 }, { 3000, 100, 6000 }, { 1000, 10, 10000 },
            { 120, 0, 1000 }, { 30, 0, 1000 }, { 200, 0, 1000 }, { 50, 0, 1000 },
            { 500, 1, 10000 }, { 0, 0, 2 }, { 900, 1, 10000 }, { 12, 1, 1000 },
            { 16, 4, 32 }, { 500, 100, 2000 }, { 4000, 100, 8000 }, { 30, 10, 60 },
            { 10, 5, 40 }, { 50, 0, 1000 }, { 3600, 0, 3600 }, { 5, 0, 1000 } };
        static readonly int[] GUADAGNI = { 4, 5, 6, 7, 17, 19 };
        const int SPEED_KP = 4, SPEED_KI = 5, RS = 8, LS = 10, FLUX = 11;

        bool virgolaMobile;
        double[] parametri, minimi, massimi;
        double[] monitor = new double[10];
        Dictionary<int, double> registri = new Dictionary<int, double>();
        List<double> oscilloscopio = new List<double>();
        double kp, ki, cra, rs, ls, fl;
        byte avvioInCorso = 0;
        int interrogazioniMancanti = 0;

        Board(bool virgolaMobile)
        {
            this.virgolaMobile = virgolaMobile;
            int n = PARAMETRI.GetLength(0);
            parametri = new double[n];
            minimi = new double[n];
            massimi = new double[n];
            for (int i = 0; i < n; i++)
            {
                double scala = virgolaMobile && GUADAGNI.Contains(i) ? 100.0 : 1.0;
                parametri[i] = PARAMETRI[i, 0] / scala;
                minimi[i] = PARAMETRI[i, 1] / scala;
                massimi[i] = PARAMETRI[i, 2] / scala;
            }
            kp = parametri[SPEED_KP];
            ki = parametri[SPEED_KI];
            monitor[5] = 240;
            monitor[6] = 35;
        }

        static void Main(string[] args)
        {
            Board board = new Board(args.Contains("--float"));
            Stream ingresso = Console.OpenStandardInput();
            Stream uscita = Console.OpenStandardOutput();
            while (true)
            {
                int b = ingresso.ReadByte();
                if (b < 0)
                    return;
                if (b != 0xA5)
                    continue;
                byte[] frame = new byte[3] { 0xA5, (byte)ingresso.ReadByte(), (byte)ingresso.ReadByte() };
                Array.Resize(ref frame, frame[2] + 4);
                for (int i = 3; i < frame.Length; i++)
                    frame[i] = (byte)ingresso.ReadByte();
                if (frame[frame.Length - 1] != Somma(frame, frame.Length - 1))
                {
                    Console.Error.WriteLine("bad checksum");
                    continue;
                }
                byte[] dati = frame.Skip(3).Take(frame[2]).ToArray();
                byte[] risposta = board.Esegui(frame[1], dati);
                if (risposta == null)
                    continue;
                byte[] uscente = new byte[] { 0xA5, frame[1], (byte)risposta.Length }.Concat(risposta).Concat(new byte[1]).ToArray();
                uscente[uscente.Length - 1] = Somma(uscente, uscente.Length - 1);
                uscita.Write(uscente, 0, uscente.Length);
                uscita.Flush();
            }
        }

        static byte Somma(byte[] dati, int lunghezza)
        {
            int somma = 0;
            for (int i = 0; i < lunghezza; i++)
                somma += dati[i];
            return (byte)somma;
        }

        int Dimensione { get { return virgolaMobile ? 4 : 2; } }

        byte[] InBytes(IEnumerable<double> valori)
        {
            return valori.SelectMany(v => virgolaMobile ? BitConverter.GetBytes((float)v) : BitConverter.GetBytes((short)Math.Round(v))).ToArray();
        }

        double[] InValori(byte[] dati, int inizio)
        {
            double[] valori = new double[(dati.Length - inizio) / Dimensione];
            for (int i = 0; i < valori.Length; i++)
                valori[i] = virgolaMobile ? BitConverter.ToSingle(dati, inizio + i * Dimensione) : BitConverter.ToInt16(dati, inizio + i * Dimensione);
            return valori;
        }

        double Leggi(int indirizzo)
        {
            if (indirizzo < parametri.Length)
                return parametri[indirizzo];
            if (indirizzo >= MONITOR && indirizzo < MONITOR + monitor.Length)
                return monitor[indirizzo - MONITOR];
            double valore;
            return registri.TryGetValue(indirizzo, out valore) ? valore : 0;
        }

        void Scrivi(int indirizzo, double valore)
        {
            if (indirizzo < parametri.Length)
                parametri[indirizzo] = valore;
            else if (indirizzo == RIFERIMENTO_VELOCITA)
                monitor[1] = valore;
            else if (indirizzo == RIFERIMENTO_POSIZIONE)
                monitor[3] = valore;
            else
                registri[indirizzo] = valore;
        }

        /// <summary>
        /// One step of the motor: speed and position move halfway to their references.
        /// </summary>
        void Passo()
        {
            monitor[0] = Avvicina(monitor[0], monitor[1]);
            monitor[2] = Avvicina(monitor[2], monitor[3]);
            monitor[4] = Math.Abs(monitor[0]) / 2;
            monitor[8] = (monitor[0] != 0 ? 1 : 0) | ((int)monitor[8] & 2) | (avvioInCorso != 0 ? 4 : 0);
            oscilloscopio.Add(monitor[0]);
            if (oscilloscopio.Count > CAMPIONI_OSCILLOSCOPIO)
                oscilloscopio.RemoveAt(0);
        }

        double Avvicina(double valore, double riferimento)
        {
            double passo = (riferimento - valore) / 2;
            return Math.Abs(passo) < 1 ? riferimento : valore + (virgolaMobile ? passo : Math.Round(passo));
        }

        byte[] Esegui(byte comando, byte[] dati)
        {
            Passo();
            int indirizzo = dati.Length >= 2 ? BitConverter.ToUInt16(dati, 0) : 0;
            Console.Error.WriteLine("command {0:X2} address {1} data {2}", comando, indirizzo, BitConverter.ToString(dati));
            switch (comando)
            {
                case 0x01:
                    return new byte[] { 3, 1, (byte)(virgolaMobile ? 1 : 0), (byte)parametri.Length, (byte)monitor.Length };
                case 0x02:
                    return InBytes(Enumerable.Range(indirizzo, dati[2]).Select(Leggi));
                case 0x03:
                    double[] valori = InValori(dati, 2);
                    for (int i = 0; i < valori.Length; i++)
                        Scrivi(indirizzo + i, valori[i]);
                    return new byte[0];
                case 0x04:
                    return InBytes(minimi.Skip(indirizzo).Take(dati[2]));
                case 0x05:
                    return InBytes(massimi.Skip(indirizzo).Take(dati[2]));
                case 0x06:
                    monitor[7] = BitConverter.ToInt16(dati, 0);
                    return new byte[0];
                case 0x07:
                    monitor[9] = BitConverter.ToInt32(dati, 0);
                    return new byte[0];
                case 0x08:
                    monitor[8] = (int)monitor[8] | 2;
                    monitor[1] = parametri[2] / 2;
                    return new byte[0];
                case 0x09:
                    SetTuning(dati);
                    monitor[1] = parametri[2] / 10;
                    return InBytes(monitor);
                case 0x0A:
                    SetTuning(dati);
                    return InBytes(new[] { kp, ki });
                case 0x0B:
                    double[] identificazione = InValori(dati, 0);
                    rs = identificazione[0];
                    ls = identificazione[1];
                    fl = identificazione[2];
                    return InBytes(new[] { rs, ls, fl });
                case 0x0C:
                    return InBytes(oscilloscopio);
                case 0x0D:
                case 0x0E:
                    avvioInCorso = comando;
                    interrogazioniMancanti = INTERROGAZIONI_AVVIO;
                    return new byte[0];
                case 0x0F:
                    return StatoAvvio();
                case 0x10:
                    avvioInCorso = 0;
                    monitor[1] = 0;
                    return new byte[0];
                default:
                    return null;
            }
        }

        void SetTuning(byte[] dati)
        {
            double[] valori = InValori(dati, 0);
            kp = valori[0];
            ki = valori[1];
            cra = valori[2];
        }

        /// <summary>
        /// Auto-tuning and identification end after a few polls, with values derived from the
        /// parameters: a tuning 1.5 times the speed gains, the motor constants 1.1 times theirs.
        /// </summary>
        byte[] StatoAvvio()
        {
            if (avvioInCorso == 0 || --interrogazioniMancanti > 0)
                return new byte[] { 0 };
            double[] risultati;
            if (avvioInCorso == 0x0D)
            {
                kp = parametri[SPEED_KP] * 1.5;
                ki = parametri[SPEED_KI] * 1.5;
                risultati = new[] { kp, ki };
            }
            else
            {
                rs = parametri[RS] * 1.1;
                ls = parametri[LS] * 1.1;
                fl = parametri[FLUX] * 1.1;
                risultati = new[] { rs, ls, fl };
            }
            avvioInCorso = 0;
            return new byte[] { 1 }.Concat(InBytes(risultati)).ToArray();
        }
    }
}
