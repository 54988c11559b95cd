/*
 * Parameter object that holds a format string and a list of TOParameter items for the TM stream
 * format. writeExternal emits the string and the item count, then for each item a presence flag,
 * followed by that item's own data when it is not null. readExternal reads the same sequence and
 * rebuilds the items through the TOParameter stream constructor. Clone round-trips through a
 * memory stream, and Equals compares the string and then the items pairwise.
 */
using System;
using System.Collections.Generic;
using TM.Util;

namespace MotorController.CmdClass {
    public class MotorControllerSaveParameters_In : ITMExternalizable, ITMCloneable {

        protected String fformato = "";
        /// <summary>
        /// May contain null entries. They survive serialization as a false flag and come back as
        /// null in the same position.
        /// </summary>
        protected List<TOParameter> fparametri = new List<TOParameter>();
        
        
        public MotorControllerSaveParameters_In() {
        }
        
        public MotorControllerSaveParameters_In(TMDataInput input) {
            readExternal(input);
        }
        
        virtual public String formato {
            get { return fformato; }
            set { fformato = value; }
        }
        
        public List<TOParameter> parametri {
            get { return fparametri; }
            set { fparametri = value; }
        }
        
        virtual public void Clear() {
            fformato = "";
            fparametri = new List<TOParameter>();
        }
        #region ITMCloneable Members

        virtual public void Clone(object dest) {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            TMDataOutput tmout = new TMDataOutput(stream);
            this.writeExternal(tmout);
            stream.Position = 0;
            ((MotorControllerSaveParameters_In)dest).readExternal(new TMDataInput(stream));
        }

        #endregion
        
        public virtual bool Equals(MotorControllerSaveParameters_In obj) {
            if (obj == null){
                return false;
            }
            if (this.formato == null && obj.formato != null) {
                return false;
            }
            if (this.formato != null && obj.formato == null) {
                return false;
            }
            if (this.formato != null && obj.formato != null && this.formato != obj.formato) {
                return false;
            }
            if (this.parametri.Count != obj.parametri.Count) {
                return false;
            }
            for (int i0 = 0; i0 < this.parametri.Count; i0++) {
                if (this.parametri[i0] == null && obj.parametri[i0] != null) {
                    return false;
                }
                if (this.parametri[i0] != null && obj.parametri[i0] == null) {
                    return false;
                }
                // Non-null items are compared with TOParameter.Equals, so the result depends on
                // how that type defines equality.
                if (this.parametri[i0] != null && obj.parametri[i0] != null && !this.parametri[i0].Equals(obj.parametri[i0])) {
                    return false;
                }
            }
            return true;
        }

        #region ITMExternalizable Members

        public virtual void writeExternal(TMDataOutput output) {
            output.writeString(this.formato);
            output.writeInt(this.parametri.Count);
            for (int i0 = 0; i0 < this.parametri.Count; i0++) {
                // Example: [p, null] writes count 2, then true followed by p's fields, then false
                // with nothing after it.
                if (this.parametri[i0] != null) {
                    output.writeBool(true);
                    this.parametri[i0].writeExternal(output);
                } else {
                    output.writeBool(false);
                }
            }
        }

        public virtual void readExternal(TMDataInput input) {
            this.fformato = input.readString();
            fparametri.Clear();
            int tmpSize0 = input.readInt();
            for (int i0 = 0; i0 < tmpSize0; i0++) {
                // The flag decides between two paths. True constructs a TOParameter, which
                // consumes its own fields from the stream; false stores null and reads nothing
                // more for this item.
                fparametri.Add(input.readBool() ? new TOParameter(input) : null);
            }
        }
        #endregion
    }
}
