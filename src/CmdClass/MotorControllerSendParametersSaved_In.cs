/*
 * Holds one list of integer parameters and moves it over the TM data streams as an int count
 * followed by each item. readExternal refills the existing list in the order writeExternal wrote
 * it, Clone copies into another instance through a memory buffer, and Equals compares length and
 * then each item in order.
 */
using System;
using System.Collections.Generic;
using TM.Util;

namespace MotorController.CmdClass
{
    public class MotorControllerSendParametersSaved_In : ITMExternalizable, ITMCloneable
    {
        protected List<int> fparametri = new List<int>();

        public List<int> parametri
        {
            get { return fparametri; }
            set { fparametri = value; }
        }

        public MotorControllerSendParametersSaved_In()
        {
        }

        public MotorControllerSendParametersSaved_In(TMDataInput input)
        {
            this.readExternal(input);
        }

        public virtual void Clear()
        {
            // Clear replaces the list object, so a reference taken earlier keeps its items.
            this.fparametri = new List<int>();
        }

        public virtual void Clone(object dest)
        {
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            TMDataOutput o = new TMDataOutput(buffer);
            this.writeExternal(o);
            buffer.Position = 0;
            TMDataInput i = new TMDataInput(buffer);
            ((MotorControllerSendParametersSaved_In)dest).readExternal(i);
        }

        public virtual bool Equals(MotorControllerSendParametersSaved_In obj)
        {
            if (obj == null)
                return false;
            if (this.parametri.Count != obj.parametri.Count)
                return false;
            for (int i = 0; i < this.parametri.Count; i++)
            {
                if (this.parametri[i] != obj.parametri[i])
                    return false;
            }
            return true;
        }

        public virtual void writeExternal(TMDataOutput output)
        {
            // Example: [4, 9, 1] is written as int 3, int 4, int 9, int 1.
            output.writeInt(this.parametri.Count);
            for (int i = 0; i < this.parametri.Count; i++)
            {
                output.writeInt(this.parametri[i]);
            }
        }

        public virtual void readExternal(TMDataInput input)
        {
            this.fparametri.Clear();
            // Empties the current list in place and reads the count once. A count of zero or less
            // leaves it empty.
            for (int n = input.readInt(), i = 0; i < n; i++)
            {
                this.fparametri.Add(input.readInt());
            }
        }

    }
}
