/*
 * Holds one Int16 state value Stato and moves it over the TM data streams as a single short. Clone
 * copies it through a memory buffer with writeExternal and readExternal, and Equals compares the
 * value after rejecting null.
 */
using System;
using TM.Util;

namespace MotorController.CmdClass
{
    public class MotorControllerSetState_In : ITMExternalizable, ITMCloneable
    {
        protected Int16 fStato;
        public virtual Int16 Stato
        {
            get { return fStato; }
            set { fStato = value; }
        }



        public MotorControllerSetState_In()
        {
        }

        public MotorControllerSetState_In(TMDataInput input)
        {
            this.readExternal(input);
        }

        public virtual void Clear()
        {
            this.fStato = 0;
        }

        public virtual void Clone(object dest)
        {
            // dest must be a MotorControllerSetState_In or a subclass, or the cast throws
            // InvalidCastException.
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            TMDataOutput o = new TMDataOutput(buffer);
            this.writeExternal(o);
            buffer.Position = 0;
            TMDataInput i = new TMDataInput(buffer);
            ((MotorControllerSetState_In)dest).readExternal(i);
        }

        public virtual bool Equals(MotorControllerSetState_In obj)
        {
            if (obj == null)
                return false;
            if (this.Stato != obj.Stato)
                return false;
            return true;
        }

        public virtual void writeExternal(TMDataOutput output)
        {
            // Sent as a 16-bit short, so readExternal must read a short in return.
            output.writeShort(this.Stato);
        }

        public virtual void readExternal(TMDataInput input)
        {
            this.fStato = input.readShort();
        }

    }
}
