// Stand-in for the TM library (TM.Util): the data streams the generated classes write and read.
// One fixed byte order (big-endian); strings are an int length (-1 for null) and UTF-8 bytes.
using System;
using System.IO;
using System.Text;

namespace TM.Util
{
    /// <summary>
    /// ITMExternalizable objects write and read their fields through TMDataOutput and TMDataInput,
    /// which wrap a stream. Multi-byte values are reversed on little-endian hosts. Reads loop until
    /// the requested count has arrived and throw EndOfStreamException if the stream ends first.
    /// </summary>
    public interface ITMExternalizable
    {
        void writeExternal(TMDataOutput output);
        void readExternal(TMDataInput input);
    }

    public interface ITMCloneable
    {
        void Clone(object dest);
    }

    public class TMDataOutput
    {
        private Stream stream;

        public TMDataOutput(Stream stream)
        {
            this.stream = stream;
        }

        private void scriviBytes(byte[] dati)
        {
            stream.Write(dati, 0, dati.Length);
        }

        private void scriviBigEndian(byte[] dati)
        {
            if (BitConverter.IsLittleEndian)
                Array.Reverse(dati);
            scriviBytes(dati);
        }

        public void writeInt(int valore)
        {
            scriviBigEndian(BitConverter.GetBytes(valore));
        }

        public void writeShort(int valore)
        {
            scriviBigEndian(BitConverter.GetBytes((short)valore));
        }

        public void writeByte(int valore)
        {
            stream.WriteByte((byte)valore);
        }

        public void writeBool(bool valore)
        {
            stream.WriteByte(valore ? (byte)1 : (byte)0);
        }

        public void writeDouble(double valore)
        {
            scriviBigEndian(BitConverter.GetBytes(valore));
        }

        public void writeString(string valore)
        {
            if (valore == null)
            {
                writeInt(-1);
                return;
            }
            byte[] dati = Encoding.UTF8.GetBytes(valore);
            writeInt(dati.Length);
            scriviBytes(dati);
        }
    }

    public class TMDataInput
    {
        private Stream stream;

        public TMDataInput(Stream stream)
        {
            this.stream = stream;
        }

        private byte[] leggiBytes(int quanti)
        {
            byte[] dati = new byte[quanti];
            int letti = 0;
            while (letti < quanti)
            {
                int n = stream.Read(dati, letti, quanti - letti);
                if (n <= 0)
                    throw new EndOfStreamException();
                letti += n;
            }
            return dati;
        }

        private byte[] leggiBigEndian(int quanti)
        {
            byte[] dati = leggiBytes(quanti);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(dati);
            return dati;
        }

        public int readInt()
        {
            return BitConverter.ToInt32(leggiBigEndian(4), 0);
        }

        public short readShort()
        {
            return BitConverter.ToInt16(leggiBigEndian(2), 0);
        }

        public byte readByte()
        {
            return leggiBytes(1)[0];
        }

        public bool readBool()
        {
            return leggiBytes(1)[0] != 0;
        }

        public double readDouble()
        {
            return BitConverter.ToDouble(leggiBigEndian(8), 0);
        }

        public string readString()
        {
            int lunghezza = readInt();
            if (lunghezza < 0)
                return null;
            return Encoding.UTF8.GetString(leggiBytes(lunghezza));
        }
    }
}
