/*
 * Carries a TOSetup object as the reply payload after the fields inherited from CmdParamOut. The
 * setup travels behind a bool presence flag: writeExternal writes true and the setup, or just
 * false when it is null, and readExternal mirrors that. Clone copies via a memory buffer through
 * the same two methods, and Equals checks the inherited fields before the setup.
 */
using System;
using TM.Util;
using TM.Util.TMSocketMessages;

namespace MotorController.CmdClass
{
    public class MotorControllerSelectBoard_Out : CmdParamOut
    {
        protected TOSetup fSetup = new TOSetup();
        public virtual TOSetup Setup
        {
            get { return fSetup; }
            set { fSetup = value; }
        }




        #region constructors
        public MotorControllerSelectBoard_Out() : base() { }

        public MotorControllerSelectBoard_Out(TMDataInput input) : base() { this.readExternal(input); }

        #endregion

        public override void Clear()
        {
            base.Clear();
            // After Clear the setup is a fresh non-null TOSetup, so the next write sends the
            // presence flag as true.
            this.fSetup = new TOSetup();
        }

        public override void Clone(object dest)
        {
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            TMDataOutput o = new TMDataOutput(buffer);
            this.writeExternal(o);
            buffer.Position = 0;
            TMDataInput i = new TMDataInput(buffer);
            ((MotorControllerSelectBoard_Out)dest).readExternal(i);
        }

        public virtual bool Equals(MotorControllerSelectBoard_Out obj)
        {
            if (!this.Equals((CmdParamOut)obj))
                return false;
            // Both null counts as equal. When both are set, the comparison is TOSetup.Equals.
            if (this.Setup == null && obj.Setup != null)
                return false;
            else if (this.Setup != null && obj.Setup == null)
                return false;
            else if (this.Setup != null && obj.Setup != null)
                if (!this.Setup.Equals(obj.Setup))
                    return false;
            return true;
        }

        public override void writeExternal(TMDataOutput output)
        {
            base.writeExternal(output);
            if (this.Setup != null)
            {
                output.writeBool(true);
                this.Setup.writeExternal(output);
            }
            else
                output.writeBool(false);
        }

        public override void readExternal(TMDataInput input)
        {
            base.readExternal(input);
            if (input.readBool())
            {
                // An existing TOSetup is refilled in place and only created when missing. A false
                // flag drops it to null.
                if (this.fSetup == null)
                    this.fSetup = new TOSetup();
                this.fSetup.readExternal(input);
            }
            else
                this.fSetup = null;
        }

    }
}
