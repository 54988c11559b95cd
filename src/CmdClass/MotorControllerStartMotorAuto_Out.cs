/*
 * Reply payload carrying kp and ki, each as an Int16 and as a separate double, after the fields
 * inherited from CmdParamOut. writeExternal writes the base fields, then kp and ki as shorts, then
 * kpFloat and kiFloat as doubles, and readExternal reads in the same sequence. Clone copies
 * through a memory buffer with that pair, and Equals checks the inherited fields before the four
 * values.
 */
using System;
using TM.Util;
using TM.Util.TMSocketMessages;

namespace MotorController.CmdClass
{
    public class MotorControllerStartMotorAuto_Out : CmdParamOut
    {
        protected Int16 fkp;
        public virtual Int16 kp
        {
            get { return fkp; }
            set { fkp = value; }
        }

        protected Int16 fki;
        public virtual Int16 ki
        {
            get { return fki; }
            set { fki = value; }
        }

        /// <summary>
        /// Stored and sent apart from kp, and no conversion links them.
        /// </summary>
        protected double fkpFloat;
        public virtual double kpFloat
        {
            get { return fkpFloat; }
            set { fkpFloat = value; }
        }

        protected double fkiFloat;
        public virtual double kiFloat
        {
            get { return fkiFloat; }
            set { fkiFloat = value; }
        }




        #region constructors
        public MotorControllerStartMotorAuto_Out() : base() { }

        public MotorControllerStartMotorAuto_Out(TMDataInput input) : base() { this.readExternal(input); }

        #endregion

        public override void Clear()
        {
            // Base fields are reset first, then the four values go to zero.
            base.Clear();
            this.fkp = 0;
            this.fki = 0;
            this.fkpFloat = 0;
            this.fkiFloat = 0;
        }

        public override void Clone(object dest)
        {
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            TMDataOutput o = new TMDataOutput(buffer);
            this.writeExternal(o);
            buffer.Position = 0;
            TMDataInput i = new TMDataInput(buffer);
            ((MotorControllerStartMotorAuto_Out)dest).readExternal(i);
        }

        public virtual bool Equals(MotorControllerStartMotorAuto_Out obj)
        {
            // The CmdParamOut overload decides on the inherited fields first. The doubles are then
            // compared with !=, so NaN counts as different.
            if (!this.Equals((CmdParamOut)obj))
                return false;
            if (this.kp != obj.kp)
                return false;
            if (this.ki != obj.ki)
                return false;
            if (this.kpFloat != obj.kpFloat)
                return false;
            if (this.kiFloat != obj.kiFloat)
                return false;
            return true;
        }

        public override void writeExternal(TMDataOutput output)
        {
            base.writeExternal(output);
            // Example: kp 3, ki 1, kpFloat 0.5 and kiFloat 0.25 write short 3, short 1, double
            // 0.5, double 0.25 after the base fields.
            output.writeShort(this.kp);
            output.writeShort(this.ki);
            output.writeDouble(this.kpFloat);
            output.writeDouble(this.kiFloat);
        }

        public override void readExternal(TMDataInput input)
        {
            base.readExternal(input);
            this.fkp = input.readShort();
            this.fki = input.readShort();
            this.fkpFloat = input.readDouble();
            this.fkiFloat = input.readDouble();
        }

    }
}
