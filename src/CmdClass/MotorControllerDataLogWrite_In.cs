/*
 * Holds one string and moves it through the TM stream format. writeExternal emits it, readExternal
 * restores it, and Clone chains the two through a memory stream so the destination ends up with
 * the same value.
 */
using System;
using TM.Util;

namespace MotorController.CmdClass {
    public class MotorControllerDataLogWrite_In : ITMExternalizable, ITMCloneable {

        /// <summary>
        /// Starts as the empty string and is reset to it by Clear. readExternal overwrites it with
        /// whatever string the stream holds.
        /// </summary>
        protected String fdataToWrite = "";
        
        
        public MotorControllerDataLogWrite_In() {
        }
        
        public MotorControllerDataLogWrite_In(TMDataInput input) {
            readExternal(input);
        }
        
        virtual public String dataToWrite {
            get { return fdataToWrite; }
            set { fdataToWrite = value; }
        }
        
        virtual public void Clear() {
            fdataToWrite = "";
        }
        #region ITMCloneable Members

        /// <summary>
        /// Serializes into an in-memory stream, rewinds to position 0 and deserializes into dest.
        /// Without the rewind the read would start past the written data. dest must be this type,
        /// or the cast throws.
        /// </summary>
        virtual public void Clone(object dest) {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            TMDataOutput tmout = new TMDataOutput(stream);
            this.writeExternal(tmout);
            stream.Position = 0;
            ((MotorControllerDataLogWrite_In)dest).readExternal(new TMDataInput(stream));
        }

        #endregion
        
        /// <summary>
        /// True when both strings are null or equal by value; null against the empty string counts
        /// as different.
        /// </summary>
        public virtual bool Equals(MotorControllerDataLogWrite_In obj) {
            if (obj == null){
                return false;
            }
            if (this.dataToWrite == null && obj.dataToWrite != null) {
                return false;
            }
            if (this.dataToWrite != null && obj.dataToWrite == null) {
                return false;
            }
            if (this.dataToWrite != null && obj.dataToWrite != null && this.dataToWrite != obj.dataToWrite) {
                return false;
            }
            return true;
        }

        #region ITMExternalizable Members

        public virtual void writeExternal(TMDataOutput output) {
            output.writeString(this.dataToWrite);
        }

        public virtual void readExternal(TMDataInput input) {
            this.fdataToWrite = input.readString();
        }
        #endregion
    }
}
