/*
 * Pairs a boolean flag and a serial port string as a parameter object for the TM stream format.
 * writeExternal emits the flag and then the string, and readExternal reads them back in that
 * order. Clone round-trips through a memory stream into a destination of the same type.
 */
using System;
using TM.Util;

namespace MotorController.CmdClass {
    public class MotorControllerIsConnessoToBoard_In : ITMExternalizable, ITMCloneable {

        /// <summary>
        /// Defaults to false. Clear restores both fields to false and the empty string, matching a
        /// freshly constructed instance.
        /// </summary>
        protected Boolean fRetry;
        protected String fSerialPort = "";
        
        
        public MotorControllerIsConnessoToBoard_In() {
        }
        
        public MotorControllerIsConnessoToBoard_In(TMDataInput input) {
            readExternal(input);
        }
        
        virtual public Boolean Retry {
            get { return fRetry; }
            set { fRetry = value; }
        }
        
        virtual public String SerialPort {
            get { return fSerialPort; }
            set { fSerialPort = value; }
        }
        
        virtual public void Clear() {
            fRetry = false;
            fSerialPort = "";
        }
        #region ITMCloneable Members

        /// <summary>
        /// Copies by writing to a memory stream, rewinding it and reading it into dest; dest must
        /// be this type or the cast throws.
        /// </summary>
        virtual public void Clone(object dest) {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            TMDataOutput tmout = new TMDataOutput(stream);
            this.writeExternal(tmout);
            stream.Position = 0;
            ((MotorControllerIsConnessoToBoard_In)dest).readExternal(new TMDataInput(stream));
        }

        #endregion
        
        /// <summary>
        /// Equal when Retry matches and the port strings are both null or equal by value. "COM1"
        /// and "com1" differ, because string comparison is ordinal.
        /// </summary>
        public virtual bool Equals(MotorControllerIsConnessoToBoard_In obj) {
            if (obj == null){
                return false;
            }
            if (this.Retry != obj.Retry) {
                return false;
            }
            if (this.SerialPort == null && obj.SerialPort != null) {
                return false;
            }
            if (this.SerialPort != null && obj.SerialPort == null) {
                return false;
            }
            if (this.SerialPort != null && obj.SerialPort != null && this.SerialPort != obj.SerialPort) {
                return false;
            }
            return true;
        }

        #region ITMExternalizable Members

        public virtual void writeExternal(TMDataOutput output) {
            output.writeBool(this.Retry);
            output.writeString(this.SerialPort);
        }

        public virtual void readExternal(TMDataInput input) {
            this.fRetry = input.readBool();
            this.fSerialPort = input.readString();
        }
        #endregion
    }
}
