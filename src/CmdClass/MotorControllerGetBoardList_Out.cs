/*
 * Result object that adds a list of strings to the CmdParamOut base fields. Serialization writes
 * the base part first, then a count followed by each string, and readExternal reads in the same
 * order while refilling the existing list in place. Clone reuses that round trip through a memory
 * stream. Equals compares the base fields, then the strings position by position.
 */
using System;
using System.Collections.Generic;
using TM.Util.TMSocketMessages;
using TM.Util;

namespace MotorController.CmdClass {
    public class MotorControllerGetBoardList_Out : CmdParamOut, ITMExternalizable, ITMCloneable {
        
        /// <summary>
        /// Clear replaces this list with a new instance, while readExternal empties and refills the
        /// same instance. A reference taken earlier through boards therefore sees deserialized data
        /// but keeps its old contents after Clear.
        /// </summary>
        protected List<String> fboards = new List<String>();
        
        public MotorControllerGetBoardList_Out() {
        }
        
        public MotorControllerGetBoardList_Out(TMDataInput input) {
            readExternal(input);
        }
        
        public List<String> boards {
            get { return fboards; }
            set { fboards = value; }
        }
        
        public override void Clear() {
            base.Clear();
            fboards = new List<String>();
        }
        #region ITMCloneable Members

        override public void Clone(object dest) {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            TMDataOutput tmout = new TMDataOutput(stream);
            this.writeExternal(tmout);
            stream.Position = 0;
            ((MotorControllerGetBoardList_Out)dest).readExternal(new TMDataInput(stream));
        }

        #endregion
        
        /// <summary>
        /// Order matters: lists holding the same strings in a different order are unequal. The cast
        /// to Object makes the null test a reference check.
        /// </summary>
        public virtual bool Equals(MotorControllerGetBoardList_Out obj) {
            if ((Object)obj == null){
                return false;
            }
            if (!base.Equals((CmdParamOut) obj)) {
                return false;
            }
            if (this.boards.Count != obj.boards.Count) {
                return false;
            }
            for (int i0 = 0; i0 < this.boards.Count; i0++) {
                if (this.boards[i0] == null && obj.boards[i0] != null) {
                    return false;
                }
                if (this.boards[i0] != null && obj.boards[i0] == null) {
                    return false;
                }
                if (this.boards[i0] != null && obj.boards[i0] != null && this.boards[i0] != obj.boards[i0]) {
                    return false;
                }
            }
            return true;
        }
        #region ITMExternalizable Members

        /// <summary>
        /// Example: boards ["A", "B"] is written as the base fields, the int 2, then "A" and "B".
        /// readExternal must consume exactly this sequence.
        /// </summary>
        public override void writeExternal(TMDataOutput output) {
            base.writeExternal(output);
            output.writeInt(this.boards.Count);
            for (int i0 = 0; i0 < this.boards.Count; i0++) {
                output.writeString(this.boards[i0]);
            }
        }

        public override void readExternal(TMDataInput input) {
            base.readExternal(input);
            fboards.Clear();
            int tmpSize0 = input.readInt();
            for (int i0 = 0; i0 < tmpSize0; i0++) {
                fboards.Add(input.readString());
            }
        }
        #endregion
    }
}
