/*
 * Carries one setup file name string to the TM data streams and back, as the single field written
 * by writeExternal and read by readExternal. Clone copies through a memory buffer using that pair,
 * and Equals compares the names with null handled on both sides.
 */
using TM.Util;

namespace MotorController.CmdClass
{
    public class MotorControllerSelectBoard_In : ITMExternalizable, ITMCloneable
    {
        /// <summary>
        /// Starts as the empty string rather than null, and Clear sets it back to the empty string.
        /// </summary>
        protected string fFileSetup = "";

        public virtual string FileSetup
        {
            get { return fFileSetup; }
            set { fFileSetup = value; }
        }

        public MotorControllerSelectBoard_In()
        {
        }

        public MotorControllerSelectBoard_In(TMDataInput input)
        {
            this.readExternal(input);
        }

        public virtual void Clear()
        {
            this.fFileSetup = "";
        }

        public virtual void Clone(object dest)
        {
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            TMDataOutput o = new TMDataOutput(buffer);
            this.writeExternal(o);
            buffer.Position = 0;
            TMDataInput i = new TMDataInput(buffer);
            ((MotorControllerSelectBoard_In)dest).readExternal(i);
        }

        public virtual bool Equals(MotorControllerSelectBoard_In obj)
        {
            if (obj == null)
                return false;
            // Two null names count as equal, and one null with one set as different. Otherwise the
            // comparison is ordinal string equality.
            if (this.FileSetup == null && obj.FileSetup != null)
                return false;
            else if (this.FileSetup != null && obj.FileSetup == null)
                return false;
            else if (this.FileSetup != null && obj.FileSetup != null)
                if (this.FileSetup != obj.FileSetup)
                    return false;
            return true;
        }

        public virtual void writeExternal(TMDataOutput output)
        {
            output.writeString(this.FileSetup);
        }

        public virtual void readExternal(TMDataInput input)
        {
            this.fFileSetup = input.readString();
        }

    }
}
