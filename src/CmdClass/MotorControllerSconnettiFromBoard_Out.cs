/*
 * Result that extends CmdParamOut with a single boolean, written after the base part and read back
 * in the same order; Clone and Equals rely on the same fields.
 */
using System;
using TM.Util.TMSocketMessages;
using TM.Util;

namespace MotorController.CmdClass {
    public class MotorControllerSconnettiFromBoard_Out : CmdParamOut, ITMExternalizable, ITMCloneable {
        
        /// <summary>
        /// False on construction and after Clear.
        /// </summary>
        protected Boolean fConnesso;
        
        public MotorControllerSconnettiFromBoard_Out() {
        }
        
        public MotorControllerSconnettiFromBoard_Out(TMDataInput input) {
            readExternal(input);
        }
        
        virtual public Boolean Connesso {
            get { return fConnesso; }
            set { fConnesso = value; }
        }
        

        public override void Clear() {
            base.Clear();
            fConnesso = false;
        }
        #region ITMCloneable Members

        /// <summary>
        /// Writes to a memory stream, rewinds it and reads into dest, so dest must be this type.
        /// Base fields are copied too, because writeExternal calls the base first.
        /// </summary>
        override public void Clone(object dest) {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            TMDataOutput tmout = new TMDataOutput(stream);
            this.writeExternal(tmout);
            stream.Position = 0;
            ((MotorControllerSconnettiFromBoard_Out)dest).readExternal(new TMDataInput(stream));
        }

        #endregion
        
        /// <summary>
        /// The base comparison must pass before the flag is checked; the Object cast makes the null
        /// test a reference check.
        /// </summary>
        public virtual bool Equals(MotorControllerSconnettiFromBoard_Out obj) {
            if ((Object)obj == null){
                return false;
            }
            if (!base.Equals((CmdParamOut) obj)) {
                return false;
            }
            if (this.Connesso != obj.Connesso) {
                return false;
            }
            return true;
        }
        #region ITMExternalizable Members

        public override void writeExternal(TMDataOutput output) {
            base.writeExternal(output);
            output.writeBool(this.Connesso);
        }

        public override void readExternal(TMDataInput input) {
            base.readExternal(input);
            this.fConnesso = input.readBool();
        }
        #endregion
    }
}
