/*
 * Reply payload carrying rs, ls and fl in both Int16 and double form on top of the fields
 * inherited from CmdParamOut. writeExternal writes the inherited fields first, then the three
 * shorts and the three doubles in rs, ls, fl order, and readExternal reads them in the same
 * sequence, so base and derived parts must change together. Clone copies by writing to a memory
 * buffer and reading it into the target, and Equals checks the inherited fields before the six
 * values.
 */
using System;
using TM.Util;
using TM.Util.TMSocketMessages;

namespace MotorController.CmdClass
{
    public class MotorControllerSetMotorIdentification_Out : CmdParamOut
    {
        /// <summary>
        /// Short and double forms are stored and sent independently. Neither is derived from the
        /// other.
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
        public MotorControllerSetMotorIdentification_Out() : base() { }

        /// <summary>
        /// The base constructor runs first, then readExternal fills base fields and the six values
        /// from the stream.
        /// </summary>
        public MotorControllerSetMotorIdentification_Out(TMDataInput input) : base() { this.readExternal(input); }

        #endregion

        public override void Clear()
        {
            // Base fields are reset first, then all six values go to zero.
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
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            TMDataOutput o = new TMDataOutput(buffer);
            this.writeExternal(o);
            buffer.Position = 0;
            TMDataInput i = new TMDataInput(buffer);
            ((MotorControllerSetMotorIdentification_Out)dest).readExternal(i);
        }

        public virtual bool Equals(MotorControllerSetMotorIdentification_Out obj)
        {
            // Inherited fields are checked first through the CmdParamOut overload. Only if they
            // match are the six values compared, the doubles with !=, so NaN counts as different.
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
            // Base fields precede the values, so a reader must call base.readExternal before
            // reading the shorts.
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
