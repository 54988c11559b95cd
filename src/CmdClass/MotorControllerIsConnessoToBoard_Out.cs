/*
 * Status result that extends CmdParamOut with three booleans and an int. Its stream layout is the
 * base part, then the three flags in declaration order, then the int, and readExternal must mirror
 * that order field by field. Clone reuses the write/read pair over a memory stream. Equals checks
 * the base part and then each of the four values.
 */
using System;
using TM.Util.TMSocketMessages;
using TM.Util;

namespace MotorController.CmdClass {
    public class MotorControllerIsConnessoToBoard_Out : CmdParamOut, ITMExternalizable, ITMCloneable {
        
        /// <summary>
        /// Nothing in this class ties the three flags together, so any combination can be set,
        /// serialized and compared.
        /// </summary>
        protected Boolean fConnesso;
        protected Boolean fConnessioneInCorso;
        protected Boolean fConnessioneFallita;
        /// <summary>
        /// Reset to 0 by Clear and carried as a single int on the stream.
        /// </summary>
        protected int fVersioneBoard;
        
        public MotorControllerIsConnessoToBoard_Out() {
        }
        
        public MotorControllerIsConnessoToBoard_Out(TMDataInput input) {
            readExternal(input);
        }
        
        virtual public Boolean Connesso {
            get { return fConnesso; }
            set { fConnesso = value; }
        }
        
        virtual public Boolean ConnessioneInCorso {
            get { return fConnessioneInCorso; }
            set { fConnessioneInCorso = value; }
        }
        
        virtual public Boolean ConnessioneFallita {
            get { return fConnessioneFallita; }
            set { fConnessioneFallita = value; }
        }
        
        virtual public int VersioneBoard {
            get { return fVersioneBoard; }
            set { fVersioneBoard = value; }
        }
        

        /// <summary>
        /// Calls base.Clear first so the inherited fields reset too, then zeroes the four fields
        /// here.
        /// </summary>
        public override void Clear() {
            base.Clear();
            fConnesso = false;
            fConnessioneInCorso = false;
            fConnessioneFallita = false;
            fVersioneBoard = 0;
        }
        #region ITMCloneable Members

        override public void Clone(object dest) {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            TMDataOutput tmout = new TMDataOutput(stream);
            this.writeExternal(tmout);
            stream.Position = 0;
            ((MotorControllerIsConnessoToBoard_Out)dest).readExternal(new TMDataInput(stream));
        }

        #endregion
        
        /// <summary>
        /// The cast to Object forces a reference null check. After that, the base comparison must
        /// pass before the four own fields are compared.
        /// </summary>
        public virtual bool Equals(MotorControllerIsConnessoToBoard_Out obj) {
            if ((Object)obj == null){
                return false;
            }
            if (!base.Equals((CmdParamOut) obj)) {
                return false;
            }
            if (this.Connesso != obj.Connesso) {
                return false;
            }
            if (this.ConnessioneInCorso != obj.ConnessioneInCorso) {
                return false;
            }
            if (this.ConnessioneFallita != obj.ConnessioneFallita) {
                return false;
            }
            if (this.VersioneBoard != obj.VersioneBoard) {
                return false;
            }
            return true;
        }
        #region ITMExternalizable Members

        /// <summary>
        /// Adding a field means appending it to both this method and readExternal at the same
        /// position. A mismatch shifts every later read, for example reading a bool where the int
        /// was written.
        /// </summary>
        public override void writeExternal(TMDataOutput output) {
            base.writeExternal(output);
            output.writeBool(this.Connesso);
            output.writeBool(this.ConnessioneInCorso);
            output.writeBool(this.ConnessioneFallita);
            output.writeInt(this.VersioneBoard);
        }

        public override void readExternal(TMDataInput input) {
            base.readExternal(input);
            this.fConnesso = input.readBool();
            this.fConnessioneInCorso = input.readBool();
            this.fConnessioneFallita = input.readBool();
            this.fVersioneBoard = input.readInt();
        }
        #endregion
    }
}
