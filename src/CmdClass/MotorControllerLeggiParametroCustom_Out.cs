/*
 * Result that extends CmdParamOut with one int and one double. The stream carries the base part,
 * then the int, then the double, and readExternal reads them in that order. Clone and Equals build
 * on the same fields.
 */
using System;
using TM.Util.TMSocketMessages;
using TM.Util;

namespace MotorController.CmdClass {
    public class MotorControllerLeggiParametroCustom_Out : CmdParamOut, ITMExternalizable, ITMCloneable {
        
        /// <summary>
        /// The int and the double are separate fields, and nothing here keeps them consistent with
        /// each other; both are serialized and compared.
        /// </summary>
        protected int fvalore;
        protected double fvaloreFloat;
        
        public MotorControllerLeggiParametroCustom_Out() {
        }
        
        public MotorControllerLeggiParametroCustom_Out(TMDataInput input) {
            readExternal(input);
        }
        
        virtual public int valore {
            get { return fvalore; }
            set { fvalore = value; }
        }
        
        virtual public double valoreFloat {
            get { return fvaloreFloat; }
            set { fvaloreFloat = value; }
        }
        

        /// <summary>
        /// Resets the base part first, then sets both values to zero.
        /// </summary>
        public override void Clear() {
            base.Clear();
            fvalore = 0;
            fvaloreFloat = 0D;
        }
        #region ITMCloneable Members

        override public void Clone(object dest) {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            TMDataOutput tmout = new TMDataOutput(stream);
            this.writeExternal(tmout);
            stream.Position = 0;
            ((MotorControllerLeggiParametroCustom_Out)dest).readExternal(new TMDataInput(stream));
        }

        #endregion
        
        public virtual bool Equals(MotorControllerLeggiParametroCustom_Out obj) {
            if ((Object)obj == null){
                return false;
            }
            if (!base.Equals((CmdParamOut) obj)) {
                return false;
            }
            if (this.valore != obj.valore) {
                return false;
            }
            // The double comparison is exact: 0.1 + 0.2 and 0.3 compare unequal, and a NaN value
            // never equals itself.
            if (this.valoreFloat != obj.valoreFloat) {
                return false;
            }
            return true;
        }
        #region ITMExternalizable Members

        /// <summary>
        /// The int must precede the double to match readExternal; swapping one side misreads both
        /// values.
        /// </summary>
        public override void writeExternal(TMDataOutput output) {
            base.writeExternal(output);
            output.writeInt(this.valore);
            output.writeDouble(this.valoreFloat);
        }

        public override void readExternal(TMDataInput input) {
            base.readExternal(input);
            this.fvalore = input.readInt();
            this.fvaloreFloat = input.readDouble();
        }
        #endregion
    }
}
