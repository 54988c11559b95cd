/*
 * Holds two parameter lists, integers and doubles, and moves them over the TM data streams with no
 * inherited fields. writeExternal sends each list as an int count followed by its items, ints
 * before doubles, and readExternal reads them back in that order into the existing lists. Clone
 * copies through a memory buffer with that pair, and Equals compares both lists item by item in
 * order.
 */
using System;
using System.Collections.Generic;
using TM.Util;

namespace MotorController.CmdClass
{
    public class MotorControllerSendParametersLoaded_In : ITMExternalizable, ITMCloneable
    {
        /// <summary>
        /// Must be non-null for readExternal, writeExternal and Equals, which use it without a
        /// check.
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

        public MotorControllerSendParametersLoaded_In()
        {
        }

        public MotorControllerSendParametersLoaded_In(TMDataInput input)
        {
            this.readExternal(input);
        }

        public virtual void Clear()
        {
            // New lists replace the old ones here, while readExternal empties and refills the same
            // objects.
            this.fparametri = new List<int>();
            this.fparametriFloat = new List<double>();
        }

        public virtual void Clone(object dest)
        {
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            TMDataOutput o = new TMDataOutput(buffer);
            this.writeExternal(o);
            buffer.Position = 0;
            TMDataInput i = new TMDataInput(buffer);
            ((MotorControllerSendParametersLoaded_In)dest).readExternal(i);
        }

        public virtual bool Equals(MotorControllerSendParametersLoaded_In obj)
        {
            if (obj == null)
                return false;
            // Lists of different length differ at once. Equal lengths are compared index by index,
            // so order matters and [1, 2] differs from [2, 1].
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

        public virtual void writeExternal(TMDataOutput output)
        {
            // Example: parametri [3] and an empty parametriFloat write int 1, int 3, int 0.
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

        public virtual void readExternal(TMDataInput input)
        {
            this.fparametri.Clear();
            // The count is read once before the loop, and zero or a negative count adds nothing.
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
