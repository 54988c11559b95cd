/*
 * Holds a single write request of an address, an integer value and a double value, and moves it
 * over the TM data streams. writeExternal sends int indirizzo, int valore, then double
 * valoreFloat, and readExternal reads them in the same order. Clone reuses that pair through a
 * memory buffer to copy into another instance, and Equals compares the three fields.
 */
using TM.Util;

namespace MotorController.CmdClass
{
    public class MotorControllerScriviParametroCustom_In : ITMExternalizable, ITMCloneable
    {
        protected int findirizzo;
        public virtual int indirizzo
        {
            get { return findirizzo; }
            set { findirizzo = value; }
        }

        protected int fvalore;
        public virtual int valore
        {
            get { return fvalore; }
            set { fvalore = value; }
        }

        protected double fvaloreFloat;

        public virtual double valoreFloat
        {
            get { return fvaloreFloat; }
            set { fvaloreFloat = value; }
        }



        public MotorControllerScriviParametroCustom_In()
        {
        }

        public MotorControllerScriviParametroCustom_In(TMDataInput input)
        {
            this.readExternal(input);
        }

        public virtual void Clear()
        {
            this.findirizzo = 0;
            this.fvalore = 0;
            // Clear resets all three fields to zero, the same state as a new instance.
            this.fvaloreFloat = 0;
        }

        /// <summary>
        /// dest must be this type or a subclass, otherwise the cast throws InvalidCastException
        /// after serialisation.
        /// </summary>
        public virtual void Clone(object dest)
        {
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            TMDataOutput o = new TMDataOutput(buffer);
            this.writeExternal(o);
            buffer.Position = 0;
            TMDataInput i = new TMDataInput(buffer);
            ((MotorControllerScriviParametroCustom_In)dest).readExternal(i);
        }

        public virtual bool Equals(MotorControllerScriviParametroCustom_In obj)
        {
            if (obj == null)
                return false;
            if (this.indirizzo != obj.indirizzo)
                return false;
            if (this.valore != obj.valore)
                return false;
            // The doubles are compared with !=, so two NaN values count as different.
            if (this.valoreFloat != obj.valoreFloat)
                return false;
            return true;
        }

        public virtual void writeExternal(TMDataOutput output)
        {
            output.writeInt(this.indirizzo);
            output.writeInt(this.valore);
            output.writeDouble(this.valoreFloat);
        }

        public virtual void readExternal(TMDataInput input)
        {
            this.findirizzo = input.readInt();
            this.fvalore = input.readInt();
            this.fvaloreFloat = input.readDouble();
        }

    }
}
