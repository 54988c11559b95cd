/*
 * Holds one target position as an Int16 and, separately, as a double, and moves both over the TM
 * data streams. writeExternal sends the short then the double, and readExternal reads them in that
 * order. Clone copies into another instance through a memory buffer using that pair, and Equals
 * compares both fields.
 */
using System;
using TM.Util;

namespace MotorController.CmdClass
{
    public class MotorControllerSetPosition_In : ITMExternalizable, ITMCloneable
    {
        protected Int16 fPosizione;
        public virtual Int16 Posizione
        {
            get { return fPosizione; }
            set { fPosizione = value; }
        }

        /// <summary>
        /// Not derived from Posizione. The two are set and sent independently.
        /// </summary>
        protected double fPosizioneFloat;
        public virtual double PosizioneFloat
        {
            get { return fPosizioneFloat; }
            set { fPosizioneFloat = value; }
        }



        public MotorControllerSetPosition_In()
        {
        }

        public MotorControllerSetPosition_In(TMDataInput input)
        {
            this.readExternal(input);
        }

        public virtual void Clear()
        {
            this.fPosizione = 0;
            this.fPosizioneFloat = 0;
        }

        public virtual void Clone(object dest)
        {
            // dest must be a MotorControllerSetPosition_In or a subclass, or the cast throws
            // InvalidCastException.
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            TMDataOutput o = new TMDataOutput(buffer);
            this.writeExternal(o);
            buffer.Position = 0;
            TMDataInput i = new TMDataInput(buffer);
            ((MotorControllerSetPosition_In)dest).readExternal(i);
        }

        public virtual bool Equals(MotorControllerSetPosition_In obj)
        {
            if (obj == null)
                return false;
            if (this.Posizione != obj.Posizione)
                return false;
            if (this.PosizioneFloat != obj.PosizioneFloat)
                return false;
            return true;
        }

        public virtual void writeExternal(TMDataOutput output)
        {
            // Example layout: Posizione 100 and PosizioneFloat 2.5 write a 16-bit short 100, then
            // a double 2.5.
            output.writeShort(this.Posizione);
            output.writeDouble(this.PosizioneFloat);
        }

        public virtual void readExternal(TMDataInput input)
        {
            this.fPosizione = input.readShort();
            this.fPosizioneFloat = input.readDouble();
        }

    }
}
