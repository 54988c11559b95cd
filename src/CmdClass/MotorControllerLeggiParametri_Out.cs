/*
 * Result that holds three int lists and three double lists on top of the CmdParamOut base fields.
 * After the base part, each list travels as a count followed by its elements, in the fixed order
 * Parametri, ParametriFloat, Minimi, MinimiFloat, Massimi, MassimiFloat, and readExternal consumes
 * them in that same order. Clone reuses the round trip over a memory stream. Equals compares the
 * base fields and then every list element by element.
 */
using System;
using System.Collections.Generic;
using TM.Util.TMSocketMessages;
using TM.Util;

namespace MotorController.CmdClass {
    public class MotorControllerLeggiParametri_Out : CmdParamOut, ITMExternalizable, ITMCloneable {
        
        /// <summary>
        /// The six lists are independent and each has its own count on the stream. For example,
        /// Parametri can hold 3 ints while Minimi is empty.
        /// </summary>
        protected List<int> fParametri = new List<int>();
        protected List<double> fParametriFloat = new List<double>();
        protected List<int> fMinimi = new List<int>();
        protected List<double> fMinimiFloat = new List<double>();
        protected List<int> fMassimi = new List<int>();
        protected List<double> fMassimiFloat = new List<double>();
        
        public MotorControllerLeggiParametri_Out() {
        }
        
        /// <summary>
        /// Builds the object straight from a stream by delegating to readExternal, so the stream
        /// must be positioned at the start of this object's data.
        /// </summary>
        public MotorControllerLeggiParametri_Out(TMDataInput input) {
            readExternal(input);
        }
        
        /// <summary>
        /// Getters return the live list, so values a caller adds directly are what writeExternal
        /// serializes.
        /// </summary>
        public List<int> Parametri {
            get { return fParametri; }
            set { fParametri = value; }
        }
        
        public List<double> ParametriFloat {
            get { return fParametriFloat; }
            set { fParametriFloat = value; }
        }
        
        public List<int> Minimi {
            get { return fMinimi; }
            set { fMinimi = value; }
        }
        
        public List<double> MinimiFloat {
            get { return fMinimiFloat; }
            set { fMinimiFloat = value; }
        }
        
        public List<int> Massimi {
            get { return fMassimi; }
            set { fMassimi = value; }
        }
        
        public List<double> MassimiFloat {
            get { return fMassimiFloat; }
            set { fMassimiFloat = value; }
        }
        

        /// <summary>
        /// Swaps in new empty lists rather than clearing the existing ones, so lists handed out
        /// earlier by the getters keep their contents.
        /// </summary>
        public override void Clear() {
            base.Clear();
            fParametri = new List<int>();
            fParametriFloat = new List<double>();
            fMinimi = new List<int>();
            fMinimiFloat = new List<double>();
            fMassimi = new List<int>();
            fMassimiFloat = new List<double>();
        }
        #region ITMCloneable Members

        override public void Clone(object dest) {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            TMDataOutput tmout = new TMDataOutput(stream);
            this.writeExternal(tmout);
            stream.Position = 0;
            ((MotorControllerLeggiParametri_Out)dest).readExternal(new TMDataInput(stream));
        }

        #endregion
        
        /// <summary>
        /// Compares list by list in serialization order and returns false at the first difference
        /// in count or element. Doubles use !=, so a NaN element makes even a clone compare
        /// unequal.
        /// </summary>
        public virtual bool Equals(MotorControllerLeggiParametri_Out obj) {
            if ((Object)obj == null){
                return false;
            }
            if (!base.Equals((CmdParamOut) obj)) {
                return false;
            }
            // The count check comes before each loop so the index never runs past the shorter
            // list.
            if (this.Parametri.Count != obj.Parametri.Count) {
                return false;
            }
            for (int i0 = 0; i0 < this.Parametri.Count; i0++) {
                if (this.Parametri[i0] != obj.Parametri[i0]) {
                    return false;
                }
            }
            if (this.ParametriFloat.Count != obj.ParametriFloat.Count) {
                return false;
            }
            // Same pattern for the double lists: values must match exactly, with no tolerance.
            for (int i0 = 0; i0 < this.ParametriFloat.Count; i0++) {
                if (this.ParametriFloat[i0] != obj.ParametriFloat[i0]) {
                    return false;
                }
            }
            if (this.Minimi.Count != obj.Minimi.Count) {
                return false;
            }
            for (int i0 = 0; i0 < this.Minimi.Count; i0++) {
                if (this.Minimi[i0] != obj.Minimi[i0]) {
                    return false;
                }
            }
            if (this.MinimiFloat.Count != obj.MinimiFloat.Count) {
                return false;
            }
            for (int i0 = 0; i0 < this.MinimiFloat.Count; i0++) {
                if (this.MinimiFloat[i0] != obj.MinimiFloat[i0]) {
                    return false;
                }
            }
            if (this.Massimi.Count != obj.Massimi.Count) {
                return false;
            }
            for (int i0 = 0; i0 < this.Massimi.Count; i0++) {
                if (this.Massimi[i0] != obj.Massimi[i0]) {
                    return false;
                }
            }
            if (this.MassimiFloat.Count != obj.MassimiFloat.Count) {
                return false;
            }
            for (int i0 = 0; i0 < this.MassimiFloat.Count; i0++) {
                if (this.MassimiFloat[i0] != obj.MassimiFloat[i0]) {
                    return false;
                }
            }
            return true;
        }
        #region ITMExternalizable Members

        /// <summary>
        /// Example: Parametri [5, 7] with all other lists empty writes the base fields, then 2, 5,
        /// 7, then five zero counts. Each int count precedes its values so the reader knows how
        /// many to take.
        /// </summary>
        public override void writeExternal(TMDataOutput output) {
            base.writeExternal(output);
            output.writeInt(this.Parametri.Count);
            for (int i0 = 0; i0 < this.Parametri.Count; i0++) {
                output.writeInt(this.Parametri[i0]);
            }
            output.writeInt(this.ParametriFloat.Count);
            for (int i0 = 0; i0 < this.ParametriFloat.Count; i0++) {
                output.writeDouble(this.ParametriFloat[i0]);
            }
            output.writeInt(this.Minimi.Count);
            for (int i0 = 0; i0 < this.Minimi.Count; i0++) {
                output.writeInt(this.Minimi[i0]);
            }
            output.writeInt(this.MinimiFloat.Count);
            for (int i0 = 0; i0 < this.MinimiFloat.Count; i0++) {
                output.writeDouble(this.MinimiFloat[i0]);
            }
            output.writeInt(this.Massimi.Count);
            for (int i0 = 0; i0 < this.Massimi.Count; i0++) {
                output.writeInt(this.Massimi[i0]);
            }
            output.writeInt(this.MassimiFloat.Count);
            for (int i0 = 0; i0 < this.MassimiFloat.Count; i0++) {
                output.writeDouble(this.MassimiFloat[i0]);
            }
        }

        /// <summary>
        /// Reads back exactly the sequence writeExternal produced. Each list is emptied in place
        /// before filling, so repeated reads do not append to old data.
        /// </summary>
        public override void readExternal(TMDataInput input) {
            base.readExternal(input);
            fParametri.Clear();
            // The count comes from the stream. A zero count leaves the list empty and moves
            // straight on to the next count.
            int tmpSize0 = input.readInt();
            for (int i0 = 0; i0 < tmpSize0; i0++) {
                fParametri.Add(input.readInt());
            }
            fParametriFloat.Clear();
            int tmpSize1 = input.readInt();
            for (int i0 = 0; i0 < tmpSize1; i0++) {
                fParametriFloat.Add(input.readDouble());
            }
            fMinimi.Clear();
            int tmpSize2 = input.readInt();
            for (int i0 = 0; i0 < tmpSize2; i0++) {
                fMinimi.Add(input.readInt());
            }
            fMinimiFloat.Clear();
            int tmpSize3 = input.readInt();
            for (int i0 = 0; i0 < tmpSize3; i0++) {
                fMinimiFloat.Add(input.readDouble());
            }
            fMassimi.Clear();
            int tmpSize4 = input.readInt();
            for (int i0 = 0; i0 < tmpSize4; i0++) {
                fMassimi.Add(input.readInt());
            }
            fMassimiFloat.Clear();
            int tmpSize5 = input.readInt();
            for (int i0 = 0; i0 < tmpSize5; i0++) {
                fMassimiFloat.Add(input.readDouble());
            }
        }
        #endregion
    }
}
