/*
 * Result that extends CmdParamOut with a list of 16-bit values. The stream carries the base part,
 * an int count and then one short per element, and readExternal reads the same sequence back into
 * the existing list. Clone copies through a memory stream round trip. Equals compares the base
 * fields and each value in order.
 */
using System;
using System.Collections.Generic;
using TM.Util.TMSocketMessages;
using TM.Util;

namespace MotorController.CmdClass {
    public class MotorControllerReadOscilloscope_Out : CmdParamOut, ITMExternalizable, ITMCloneable {
        
        /// <summary>
        /// Elements are short, so each holds -32768 to 32767 and is written with writeShort, while
        /// the count is written as an int.
        /// </summary>
        protected List<short> fvariabili = new List<short>();
        
        public MotorControllerReadOscilloscope_Out() {
        }
        
        public MotorControllerReadOscilloscope_Out(TMDataInput input) {
            readExternal(input);
        }
        
        public List<short> variabili {
            get { return fvariabili; }
            set { fvariabili = value; }
        }
        
        /// <summary>
        /// Installs a new empty list; a list fetched earlier through variabili keeps its values.
        /// </summary>
        public override void Clear() {
            base.Clear();
            fvariabili = new List<short>();
        }
        #region ITMCloneable Members

        override public void Clone(object dest) {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            TMDataOutput tmout = new TMDataOutput(stream);
            this.writeExternal(tmout);
            stream.Position = 0;
            ((MotorControllerReadOscilloscope_Out)dest).readExternal(new TMDataInput(stream));
        }

        #endregion
        
        /// <summary>
        /// The same values in a different order are unequal.
        /// </summary>
        public virtual bool Equals(MotorControllerReadOscilloscope_Out obj) {
            if ((Object)obj == null){
                return false;
            }
            if (!base.Equals((CmdParamOut) obj)) {
                return false;
            }
            if (this.variabili.Count != obj.variabili.Count) {
                return false;
            }
            for (int i0 = 0; i0 < this.variabili.Count; i0++) {
                if (this.variabili[i0] != obj.variabili[i0]) {
                    return false;
                }
            }
            return true;
        }
        #region ITMExternalizable Members

        public override void writeExternal(TMDataOutput output) {
            base.writeExternal(output);
            output.writeInt(this.variabili.Count);
            for (int i0 = 0; i0 < this.variabili.Count; i0++) {
                output.writeShort(this.variabili[i0]);
            }
        }

        /// <summary>
        /// Example: a stream with count 3 yields three readShort calls; count 0 leaves the list
        /// empty.
        /// </summary>
        public override void readExternal(TMDataInput input) {
            base.readExternal(input);
            fvariabili.Clear();
            int tmpSize0 = input.readInt();
            for (int i0 = 0; i0 < tmpSize0; i0++) {
                fvariabili.Add(input.readShort());
            }
        }
        #endregion
    }
}
