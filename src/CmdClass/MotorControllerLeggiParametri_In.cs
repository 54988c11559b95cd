/*
 * Wraps one boolean option for the TM stream format: writeExternal emits it, readExternal reads it
 * back, and Clone copies it through a memory stream.
 */
using System;
using TM.Util;

namespace MotorController.CmdClass {
    public class MotorControllerLeggiParametri_In : ITMExternalizable, ITMCloneable {

        /// <summary>
        /// False by default and after Clear; it is the only value serialized or compared.
        /// </summary>
        protected Boolean fLeggiMinimiMassimi;
        
        
        public MotorControllerLeggiParametri_In() {
        }
        
        public MotorControllerLeggiParametri_In(TMDataInput input) {
            readExternal(input);
        }
        
        virtual public Boolean LeggiMinimiMassimi {
            get { return fLeggiMinimiMassimi; }
            set { fLeggiMinimiMassimi = value; }
        }
        
        virtual public void Clear() {
            fLeggiMinimiMassimi = false;
        }
        #region ITMCloneable Members

        /// <summary>
        /// Writes this object to a memory stream, rewinds to position 0 and reads into dest, which
        /// must be this type or the cast throws.
        /// </summary>
        virtual public void Clone(object dest) {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            TMDataOutput tmout = new TMDataOutput(stream);
            this.writeExternal(tmout);
            stream.Position = 0;
            ((MotorControllerLeggiParametri_In)dest).readExternal(new TMDataInput(stream));
        }

        #endregion
        
        /// <summary>
        /// Returns false for null; otherwise true exactly when the flags match.
        /// </summary>
        public virtual bool Equals(MotorControllerLeggiParametri_In obj) {
            if (obj == null){
                return false;
            }
            if (this.LeggiMinimiMassimi != obj.LeggiMinimiMassimi) {
                return false;
            }
            return true;
        }

        #region ITMExternalizable Members

        public virtual void writeExternal(TMDataOutput output) {
            output.writeBool(this.LeggiMinimiMassimi);
        }

        public virtual void readExternal(TMDataInput input) {
            this.fLeggiMinimiMassimi = input.readBool();
        }
        #endregion
    }
}
