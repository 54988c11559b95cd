/*
 * Result that extends CmdParamOut with an int list and a double list. After the base part, the
 * stream carries the int count and ints, then the double count and doubles, and readExternal
 * mirrors that order while refilling the existing lists in place. Clone copies through a memory
 * stream round trip. Equals compares the base fields, then both lists element by element.
 */
using System;
using System.Collections.Generic;
using TM.Util.TMSocketMessages;
using TM.Util;

namespace MotorController.CmdClass {
    public class MotorControllerLeggiVariabili_Out : CmdParamOut, ITMExternalizable, ITMCloneable {
        
        /// <summary>
        /// The two lists carry separate counts, so they may differ in length, for example 4 ints
        /// and no doubles.
        /// </summary>
        protected List<int> fVariabili = new List<int>();
        protected List<double> fVariabiliFloat = new List<double>();
        
        public MotorControllerLeggiVariabili_Out() {
        }
        
        public MotorControllerLeggiVariabili_Out(TMDataInput input) {
            readExternal(input);
        }
        
        public List<int> Variabili {
            get { return fVariabili; }
            set { fVariabili = value; }
        }
        
        public List<double> VariabiliFloat {
            get { return fVariabiliFloat; }
            set { fVariabiliFloat = value; }
        }
        

        /// <summary>
        /// Replaces both lists with new instances, unlike readExternal, which reuses them.
        /// References obtained earlier from the getters keep the old values.
        /// </summary>
        public override void Clear() {
            base.Clear();
            fVariabili = new List<int>();
            fVariabiliFloat = new List<double>();
        }
        #region ITMCloneable Members

        override public void Clone(object dest) {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            TMDataOutput tmout = new TMDataOutput(stream);
            this.writeExternal(tmout);
            stream.Position = 0;
            ((MotorControllerLeggiVariabili_Out)dest).readExternal(new TMDataInput(stream));
        }

        #endregion
        
        /// <summary>
        /// A count mismatch on either list returns false before any elements are compared; double
        /// elements must match exactly.
        /// </summary>
        public virtual bool Equals(MotorControllerLeggiVariabili_Out obj) {
            if ((Object)obj == null){
                return false;
            }
            if (!base.Equals((CmdParamOut) obj)) {
                return false;
            }
            if (this.Variabili.Count != obj.Variabili.Count) {
                return false;
            }
            for (int i0 = 0; i0 < this.Variabili.Count; i0++) {
                if (this.Variabili[i0] != obj.Variabili[i0]) {
                    return false;
                }
            }
            if (this.VariabiliFloat.Count != obj.VariabiliFloat.Count) {
                return false;
            }
            for (int i0 = 0; i0 < this.VariabiliFloat.Count; i0++) {
                if (this.VariabiliFloat[i0] != obj.VariabiliFloat[i0]) {
                    return false;
                }
            }
            return true;
        }
        #region ITMExternalizable Members

        /// <summary>
        /// Example: Variabili [1, 2] and VariabiliFloat [0.5] write the base fields, then 2, 1, 2,
        /// 1, 0.5.
        /// </summary>
        public override void writeExternal(TMDataOutput output) {
            base.writeExternal(output);
            output.writeInt(this.Variabili.Count);
            for (int i0 = 0; i0 < this.Variabili.Count; i0++) {
                output.writeInt(this.Variabili[i0]);
            }
            output.writeInt(this.VariabiliFloat.Count);
            for (int i0 = 0; i0 < this.VariabiliFloat.Count; i0++) {
                output.writeDouble(this.VariabiliFloat[i0]);
            }
        }

        /// <summary>
        /// Clears each list before reading its count, so the result holds only deserialized values
        /// and no leftovers from a previous read.
        /// </summary>
        public override void readExternal(TMDataInput input) {
            base.readExternal(input);
            fVariabili.Clear();
            int tmpSize0 = input.readInt();
            for (int i0 = 0; i0 < tmpSize0; i0++) {
                fVariabili.Add(input.readInt());
            }
            fVariabiliFloat.Clear();
            int tmpSize1 = input.readInt();
            for (int i0 = 0; i0 < tmpSize1; i0++) {
                fVariabiliFloat.Add(input.readDouble());
            }
        }
        #endregion
    }
}
