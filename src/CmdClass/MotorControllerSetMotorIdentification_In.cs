/*
 * Holds three values rs, ls and fl, each kept twice: as an Int16 and as a double, with no
 * conversion between the two forms. writeExternal sends the three shorts in the order rs, ls, fl
 * and then the three doubles in the same order, and readExternal reads them back identically, so
 * the two must stay in step. Clone uses that pair through a memory buffer to copy into another
 * instance, and Equals compares all six fields.
 */
using System;
using TM.Util;

namespace MotorController.CmdClass
{
    public class MotorControllerSetMotorIdentification_In : ITMExternalizable, ITMCloneable
    {
        /// <summary>
        /// The short and double forms are separate fields. Setting one leaves the other unchanged,
        /// and both are sent.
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



        public MotorControllerSetMotorIdentification_In()
        {
        }

        public MotorControllerSetMotorIdentification_In(TMDataInput input)
        {
            this.readExternal(input);
        }

        public virtual void Clear()
        {
            // Resets all six fields to zero, matching a newly built instance.
            this.frs = 0;
            this.fls = 0;
            this.ffl = 0;
            this.frsFloat = 0;
            this.flsFloat = 0;
            this.fflFloat = 0;
        }

        public virtual void Clone(object dest)
        {
            // dest must be this type or derived from it, else the cast throws
            // InvalidCastException.
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            TMDataOutput o = new TMDataOutput(buffer);
            this.writeExternal(o);
            buffer.Position = 0;
            TMDataInput i = new TMDataInput(buffer);
            ((MotorControllerSetMotorIdentification_In)dest).readExternal(i);
        }

        public virtual bool Equals(MotorControllerSetMotorIdentification_In obj)
        {
            if (obj == null)
                return false;
            if (this.rs != obj.rs)
                return false;
            if (this.ls != obj.ls)
                return false;
            if (this.fl != obj.fl)
                return false;
            // The doubles are compared with !=, so NaN in either object counts as different.
            if (this.rsFloat != obj.rsFloat)
                return false;
            if (this.lsFloat != obj.lsFloat)
                return false;
            if (this.flFloat != obj.flFloat)
                return false;
            return true;
        }

        public virtual void writeExternal(TMDataOutput output)
        {
            // Wire layout is three 16-bit shorts, then three doubles. Reading in any other order
            // shifts every later value.
            output.writeShort(this.rs);
            output.writeShort(this.ls);
            output.writeShort(this.fl);
            output.writeDouble(this.rsFloat);
            output.writeDouble(this.lsFloat);
            output.writeDouble(this.flFloat);
        }

        public virtual void readExternal(TMDataInput input)
        {
            this.frs = input.readShort();
            this.fls = input.readShort();
            this.ffl = input.readShort();
            this.frsFloat = input.readDouble();
            this.flsFloat = input.readDouble();
            this.fflFloat = input.readDouble();
        }

    }
}
