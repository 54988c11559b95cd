/*
 * Carries the reply payload of a command that returns two parameter lists, one of integers and one
 * of doubles, on top of the fields inherited from CmdParamOut. writeExternal puts the inherited
 * fields first, then each list as a count followed by its items, and readExternal reads them back
 * in exactly that order, so the two methods must change together. Clone copies by writing to a
 * memory buffer and reading it into the target, and Equals compares inherited fields and then both
 * lists item by item.
 */
using System;
using System.Collections.Generic;
using TM.Util;
using TM.Util.TMSocketMessages;

namespace MotorController.CmdClass
{
    public class MotorControllerScriviParametri_Out : CmdParamOut
    {
        /// <summary>
        /// readExternal and writeExternal need this list to be non-null, since they call Clear and
        /// Count on it without a check.
        /// </summary>
        protected List<int> fparametri = new List<int>();

        public List<int> parametri
        {
            get { return fparametri; }
            set { fparametri = value; }
        }

        protected List<double> fparametriFloat = new List<double>();

        public List<double> parametriFloat
        {
            get { return fparametriFloat; }
            set { fparametriFloat = value; }
        }

        public MotorControllerScriviParametri_Out()
            : base()
        {
        }

        public MotorControllerScriviParametri_Out(TMDataInput input)
            : base()
        {
            this.readExternal(input);
        }

        public override void Clear()
        {
            base.Clear();
            // Clear swaps in new lists instead of emptying the old ones, so a list taken earlier
            // from the getter keeps its old items.
            fparametri = new List<int>();
            fparametriFloat = new List<double>();
        }

        public override void Clone(object dest)
        {
            // Deep copy through the wire format. dest must be a
            // MotorControllerScriviParametri_Out, or the cast throws InvalidCastException, and
            // dest keeps its own list objects, refilled.
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            TMDataOutput o = new TMDataOutput(buffer);
            this.writeExternal(o);
            buffer.Position = 0;
            TMDataInput i = new TMDataInput(buffer);
            ((MotorControllerScriviParametri_Out)dest).readExternal(i);
        }

        public virtual bool Equals(MotorControllerScriviParametri_Out obj)
        {
            if (!this.Equals((CmdParamOut)obj))
                return false;
            if (this.parametri.Count != obj.parametri.Count)
                return false;
            for (int i = 0; i < this.parametri.Count; i++)
            {
                if (this.parametri[i] != obj.parametri[i])
                    return false;
            }
            if (this.parametriFloat.Count != obj.parametriFloat.Count)
                return false;
            for (int k = 0; k < this.parametriFloat.Count; k++)
            {
                if (this.parametriFloat[k] != obj.parametriFloat[k])
                    return false;
            }
            return true;
        }

        public override void writeExternal(TMDataOutput output)
        {
            base.writeExternal(output);
            // Example: parametri [5, 7] and parametriFloat [1.5] write int 2, int 5, int 7, int 1,
            // double 1.5 after the base fields.
            output.writeInt(this.parametri.Count);
            for (int i = 0; i < this.parametri.Count; i++)
            {
                output.writeInt(this.parametri[i]);
            }
            output.writeInt(this.parametriFloat.Count);
            for (int i = 0; i < this.parametriFloat.Count; i++)
            {
                output.writeDouble(this.parametriFloat[i]);
            }
        }

        public override void readExternal(TMDataInput input)
        {
            base.readExternal(input);
            // Lists are emptied in place, not replaced, so a reference to them held elsewhere sees
            // the new contents. Each count is read once, and a zero or negative count leaves its
            // list empty.
            this.fparametri.Clear();
            for (int n = input.readInt(), i = 0; i < n; i++)
            {
                this.fparametri.Add(input.readInt());
            }
            this.fparametriFloat.Clear();
            for (int n = input.readInt(), i = 0; i < n; i++)
            {
                this.fparametriFloat.Add(input.readDouble());
            }
        }

    }
}
