/*
 * Wraps a single int for the TM stream format: writeExternal serializes it, readExternal restores
 * it, and Clone copies it through a memory stream round trip.
 */
using TM.Util;

namespace MotorController.CmdClass {
    public class MotorControllerLeggiParametroCustom_In : ITMExternalizable, ITMCloneable {

        /// <summary>
        /// Zero on construction and after Clear; written and read as one int.
        /// </summary>
        protected int findirizzo;
        
        
        public MotorControllerLeggiParametroCustom_In() {
        }
        
        public MotorControllerLeggiParametroCustom_In(TMDataInput input) {
            readExternal(input);
        }
        
        virtual public int indirizzo {
            get { return findirizzo; }
            set { findirizzo = value; }
        }
        
        virtual public void Clear() {
            findirizzo = 0;
        }
        #region ITMCloneable Members

        /// <summary>
        /// Serializes into a memory stream, rewinds it and deserializes into dest; a dest of
        /// another type makes the cast throw.
        /// </summary>
        virtual public void Clone(object dest) {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            TMDataOutput tmout = new TMDataOutput(stream);
            this.writeExternal(tmout);
            stream.Position = 0;
            ((MotorControllerLeggiParametroCustom_In)dest).readExternal(new TMDataInput(stream));
        }

        #endregion
        
        /// <summary>
        /// True only for a non-null object with the same int.
        /// </summary>
        public virtual bool Equals(MotorControllerLeggiParametroCustom_In obj) {
            if (obj == null){
                return false;
            }
            if (this.indirizzo != obj.indirizzo) {
                return false;
            }
            return true;
        }

        #region ITMExternalizable Members

        public virtual void writeExternal(TMDataOutput output) {
            output.writeInt(this.indirizzo);
        }

        public virtual void readExternal(TMDataInput input) {
            this.findirizzo = input.readInt();
        }
        #endregion
    }
}
