/*
 * Holds a speed value as an Int16 velocita and a separate double velocitaFloat. writeExternal
 * serialises the short first and the double second, and readExternal reads them back in that
 * order. Clone copies through a memory buffer using that pair, Clear zeros both, and Equals
 * compares them after rejecting null.
 */
using System;
using TM.Util;

namespace MotorController.CmdClass
{
    public class MotorControllerSetRPM_In : ITMExternalizable, ITMCloneable
    {
        protected Int16 fvelocita;
        public virtual Int16 velocita
        {
            get { return fvelocita; }
            set { fvelocita = value; }
        }

        /// <summary>
        /// Kept apart from velocita. Neither value is computed from the other.
        /// </summary>
        protected double fvelocitaFloat;
        public virtual double velocitaFloat
        {
            get { return fvelocitaFloat; }
            set { fvelocitaFloat = value; }
        }



        public MotorControllerSetRPM_In()
        {
        }

        public MotorControllerSetRPM_In(TMDataInput input)
        {
            this.readExternal(input);
        }

        public virtual void Clear()
        {
            this.fvelocita = 0;
            this.fvelocitaFloat = 0;
        }

        public virtual void Clone(object dest)
        {
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            TMDataOutput o = new TMDataOutput(buffer);
            this.writeExternal(o);
            buffer.Position = 0;
            TMDataInput i = new TMDataInput(buffer);
            ((MotorControllerSetRPM_In)dest).readExternal(i);
        }

        /// <summary>
        /// velocitaFloat is compared with !=, so NaN on either side counts as a difference.
        /// </summary>
        public virtual bool Equals(MotorControllerSetRPM_In obj)
        {
            if (obj == null)
                return false;
            if (this.velocita != obj.velocita)
                return false;
            if (this.velocitaFloat != obj.velocitaFloat)
                return false;
            return true;
        }

        public virtual void writeExternal(TMDataOutput output)
        {
            output.writeShort(this.velocita);
            output.writeDouble(this.velocitaFloat);

        }

        public virtual void readExternal(TMDataInput input)
        {
            // Swapping these two reads would misplace the bytes of both values.
            this.fvelocita = input.readShort();
            this.fvelocitaFloat = input.readDouble();
        }

    }
}
