/*
 * Parameter object that holds an int list and a double list for the TM stream format. Each list is
 * written as an int count followed by its values, ints first, and readExternal empties the
 * existing lists and refills them in that order. Clone copies through a memory stream round trip.
 * Equals compares both lists element by element.
 */
using System;
using System.Collections.Generic;
using TM.Util;

namespace MotorController.CmdClass {
    public class MotorControllerScriviParametri_In : ITMExternalizable, ITMCloneable {

        /// <summary>
        /// The two lists are independent and can differ in length; each has its own count on the
        /// stream.
        /// </summary>
        protected List<int> fparametri = new List<int>();
        protected List<double> fparametriFloat = new List<double>();
        
        
        public MotorControllerScriviParametri_In() {
        }
        
        public MotorControllerScriviParametri_In(TMDataInput input) {
            readExternal(input);
        }
        
        public List<int> parametri {
            get { return fparametri; }
            set { fparametri = value; }
        }
        
        public List<double> parametriFloat {
            get { return fparametriFloat; }
            set { fparametriFloat = value; }
        }
        
        /// <summary>
        /// Replaces the lists with new instances rather than emptying them, so lists obtained
        /// through the getters before Clear keep their values.
        /// </summary>
        virtual public void Clear() {
            fparametri = new List<int>();
            fparametriFloat = new List<double>();
        }
        #region ITMCloneable Members

        virtual public void Clone(object dest) {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            TMDataOutput tmout = new TMDataOutput(stream);
            this.writeExternal(tmout);
            stream.Position = 0;
            ((MotorControllerScriviParametri_In)dest).readExternal(new TMDataInput(stream));
        }

        #endregion
        
        /// <summary>
        /// Returns false at the first count or element mismatch. Doubles compare exactly, so a NaN
        /// element never matches.
        /// </summary>
        public virtual bool Equals(MotorControllerScriviParametri_In obj) {
            if (obj == null){
                return false;
            }
            if (this.parametri.Count != obj.parametri.Count) {
                return false;
            }
            for (int i0 = 0; i0 < this.parametri.Count; i0++) {
                if (this.parametri[i0] != obj.parametri[i0]) {
                    return false;
                }
            }
            if (this.parametriFloat.Count != obj.parametriFloat.Count) {
                return false;
            }
            for (int i0 = 0; i0 < this.parametriFloat.Count; i0++) {
                if (this.parametriFloat[i0] != obj.parametriFloat[i0]) {
                    return false;
                }
            }
            return true;
        }

        #region ITMExternalizable Members

        /// <summary>
        /// Example: parametri [10] and parametriFloat [1.5, 2.5] write 1, 10, 2, 1.5, 2.5.
        /// </summary>
        public virtual void writeExternal(TMDataOutput output) {
            output.writeInt(this.parametri.Count);
            for (int i0 = 0; i0 < this.parametri.Count; i0++) {
                output.writeInt(this.parametri[i0]);
            }
            output.writeInt(this.parametriFloat.Count);
            for (int i0 = 0; i0 < this.parametriFloat.Count; i0++) {
                output.writeDouble(this.parametriFloat[i0]);
            }
        }

        /// <summary>
        /// Reads in the order writeExternal wrote, ints before doubles. Swapping the two blocks
        /// would read an int value as the double count.
        /// </summary>
        public virtual void readExternal(TMDataInput input) {
            fparametri.Clear();
            int tmpSize0 = input.readInt();
            for (int i0 = 0; i0 < tmpSize0; i0++) {
                fparametri.Add(input.readInt());
            }
            fparametriFloat.Clear();
            int tmpSize1 = input.readInt();
            for (int i0 = 0; i0 < tmpSize1; i0++) {
                fparametriFloat.Add(input.readDouble());
            }
        }
        #endregion
    }
}
