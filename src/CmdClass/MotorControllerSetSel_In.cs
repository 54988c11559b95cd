/*
 * Holds one integer selector sel and moves it over the TM data streams as a single int. Clone
 * copies it into another instance by writing to a memory buffer and reading back, and Equals
 * compares the value after rejecting null.
 */
using TM.Util;

namespace MotorController.CmdClass
{
    public class MotorControllerSetSel_In : ITMExternalizable, ITMCloneable
    {
        /// <summary>
        /// Zero on construction and after Clear.
        /// </summary>
        protected int fsel;
        public virtual int sel
        {
            get { return fsel; }
            set { fsel = value; }
        }



        public MotorControllerSetSel_In()
        {
        }

        public MotorControllerSetSel_In(TMDataInput input)
        {
            this.readExternal(input);
        }

        public virtual void Clear()
        {
            this.fsel = 0;
        }

        public virtual void Clone(object dest)
        {
            // dest must be a MotorControllerSetSel_In or a subclass, or the cast throws
            // InvalidCastException.
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            TMDataOutput o = new TMDataOutput(buffer);
            this.writeExternal(o);
            buffer.Position = 0;
            TMDataInput i = new TMDataInput(buffer);
            ((MotorControllerSetSel_In)dest).readExternal(i);
        }

        public virtual bool Equals(MotorControllerSetSel_In obj)
        {
            if (obj == null)
                return false;
            if (this.sel != obj.sel)
                return false;
            return true;
        }

        public virtual void writeExternal(TMDataOutput output)
        {
            // Written as a full int, unlike the Int16 fields of the other command classes here.
            output.writeInt(this.sel);
        }

        public virtual void readExternal(TMDataInput input)
        {
            this.fsel = input.readInt();
        }

    }
}
