/*
 * Reply payload with rs, ls and fl, each in Int16 and in double form, on top of the fields
 * inherited from CmdParamOut. Its layout matches MotorControllerSetMotorIdentification_Out field
 * for field. writeExternal writes the base fields, the three shorts and the three doubles in rs,
 * ls, fl order, and readExternal reads them back in that sequence. Clone copies through a memory
 * buffer with that pair, and Equals checks the inherited fields before the six values.
 */
using System;
using TM.Util;
using TM.Util.TMSocketMessages;

namespace MotorController.CmdClass
{
    public class MotorControllerStartMotorIdentification_Out : CmdParamOut
    {
        /// <summary>
        /// Short and double forms are separate fields, each sent on its own, so setting one does
        /// not update the other.
        /// </summary>
        protected Int16 frs;
        public virtual Int16 rs
        {
            get { return frs; }
            set { frs = value; }
        }

        protected Int16 fls;
        public virtual Int16 ls
        {
            get { return fls; }
            set { fls = value; }
        }

        protected Int16 ffl;
        public virtual Int16 fl
        {
            get { return ffl; }
            set { ffl = value; }
        }

        protected double frsFloat;
        public virtual double rsFloat
        {
            get { return frsFloat; }
            set { frsFloat = value; }
        }

        protected double flsFloat;
        public virtual double lsFloat
        {
            get { return flsFloat; }
            set { flsFloat = value; }
        }

        protected double fflFloat;
        public virtual double flFloat
        {
            get { return fflFloat; }
            set { fflFloat = value; }
        }




        #region constructors
        public MotorControllerStartMotorIdentification_Out() : base() { }

        /// <summary>
        /// The base constructor runs, then readExternal fills the inherited fields and the six
        /// values from the stream.
        /// </summary>
        public MotorControllerStartMotorIdentification_Out(TMDataInput input) : base() { this.readExternal(input); }

        #endregion

        public override void Clear()
        {
            base.Clear();
            this.frs = 0;
            this.fls = 0;
            this.ffl = 0;
            this.frsFloat = 0;
            this.flsFloat = 0;
            this.fflFloat = 0;
        }

        public override void Clone(object dest)
        {
            // dest must be this type or derived from it, or the cast throws InvalidCastException
            // once serialisation is done.
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            TMDataOutput o = new TMDataOutput(buffer);
            this.writeExternal(o);
            buffer.Position = 0;
            TMDataInput i = new TMDataInput(buffer);
            ((MotorControllerStartMotorIdentification_Out)dest).readExternal(i);
        }

        public virtual bool Equals(MotorControllerStartMotorIdentification_Out obj)
        {
            // Inherited fields decide first. The doubles are then compared with !=, so NaN on
            // either side counts as different.
            if (!this.Equals((CmdParamOut)obj))
                return false;
            if (this.rs != obj.rs)
                return false;
            if (this.ls != obj.ls)
                return false;
            if (this.fl != obj.fl)
                return false;
            if (this.rsFloat != obj.rsFloat)
                return false;
            if (this.lsFloat != obj.lsFloat)
                return false;
            if (this.flFloat != obj.flFloat)
                return false;
            return true;
        }

        public override void writeExternal(TMDataOutput output)
        {
            base.writeExternal(output);
            output.writeShort(this.rs);
            output.writeShort(this.ls);
            output.writeShort(this.fl);
            output.writeDouble(this.rsFloat);
            output.writeDouble(this.lsFloat);
            output.writeDouble(this.flFloat);
        }

        public override void readExternal(TMDataInput input)
        {
            // Base fields must come first to mirror writeExternal, and a mismatch in the base
            // layout shifts all six values.
            base.readExternal(input);
            this.frs = input.readShort();
            this.fls = input.readShort();
            this.ffl = input.readShort();
            this.frsFloat = input.readDouble();
            this.flsFloat = input.readDouble();
            this.fflFloat = input.readDouble();
        }

    }
}
