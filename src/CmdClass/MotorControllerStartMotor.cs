/*
 * Defines the parameter payloads for a start-motor command (input and output) and a stop-motor
 * command input, each serialized field by field through TMDataOutput and read back through
 * TMDataInput. Each class keeps writeExternal and readExternal in the same field order, because
 * the stream carries no field names and a reader takes values purely by position. Clone reuses
 * that pair: it writes the source into a MemoryStream, rewinds it, and reads it into the
 * destination, so a copy holds exactly what survives a round trip. Equals compares every
 * serialized field, and the output class's lists element by element.
 */
namespace MotorController.CmdClass
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net.Sockets;
    using TM.Util;
    using TM.Util.TMSocketMessages;
    
    /// <summary>
    /// Start-motor input: three short values and three double values that travel together as one
    /// fixed-length record.
    /// </summary>
    public class MotorControllerStartMotor_In : TM.Util.ITMExternalizable, TM.Util.ITMCloneable
    {
        protected short fkp;
        protected short fki;
        protected short fcra;
        protected double fkpFloat;
        protected double fkiFloat;
        protected double fcraFloat;
        
        public MotorControllerStartMotor_In()
        {
        }
        
        /// <summary>
        /// Fills the fields straight from the stream, so the stream must be positioned at the start
        /// of a record written by writeExternal.
        /// </summary>
        public MotorControllerStartMotor_In(TM.Util.TMDataInput input)
        {
            this.readExternal(input);
        }
        
        public virtual short kp
        {
            get
            {
                return this.fkp;
            }
            set
            {
                this.fkp = value;
            }
        }
        
        public virtual short ki
        {
            get
            {
                return this.fki;
            }
            set
            {
                this.fki = value;
            }
        }
        
        public virtual short cra
        {
            get
            {
                return this.fcra;
            }
            set
            {
                this.fcra = value;
            }
        }
        
        public virtual double kpFloat
        {
            get
            {
                return this.fkpFloat;
            }
            set
            {
                this.fkpFloat = value;
            }
        }
        
        public virtual double kiFloat
        {
            get
            {
                return this.fkiFloat;
            }
            set
            {
                this.fkiFloat = value;
            }
        }
        
        public virtual double craFloat
        {
            get
            {
                return this.fcraFloat;
            }
            set
            {
                this.fcraFloat = value;
            }
        }
        
        /// <summary>
        /// Resets to the same all-zero state a parameterless constructor produces.
        /// </summary>
        public virtual void Clear()
        {
            this.fkp = ((short)(0));
            this.fki = ((short)(0));
            this.fcra = ((short)(0));
            this.fkpFloat = 0;
            this.fkiFloat = 0;
            this.fcraFloat = 0;
        }
        
        /// <summary>
        /// dest must be a MotorControllerStartMotor_In or a subclass, otherwise the cast throws
        /// InvalidCastException; a null dest fails when readExternal is called on it.
        /// </summary>
        public virtual void Clone(object dest)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            TM.Util.TMDataOutput output = new TM.Util.TMDataOutput(stream);
            this.writeExternal(output);
            stream.Position = 0;
            ((MotorControllerStartMotor_In)(dest)).readExternal(new TM.Util.TMDataInput(stream));
        }
        
        /// <summary>
        /// This is an overload, not an override of object.Equals, so it is picked only when the
        /// argument's static type is MotorControllerStartMotor_In. The doubles are compared with
        /// !=, so a NaN in any Float field makes two otherwise identical objects unequal.
        /// </summary>
        public virtual bool Equals(MotorControllerStartMotor_In obj)
        {
            if ((obj == null))
            {
                return false;
            }
            if ((this.kp != obj.kp))
            {
                return false;
            }
            if ((this.ki != obj.ki))
            {
                return false;
            }
            if ((this.cra != obj.cra))
            {
                return false;
            }
            if ((this.kpFloat != obj.kpFloat))
            {
                return false;
            }
            if ((this.kiFloat != obj.kiFloat))
            {
                return false;
            }
            if ((this.craFloat != obj.craFloat))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Wire order is kp, ki, cra as shorts, then kpFloat, kiFloat, craFloat as doubles;
        /// readExternal must consume them in this same order.
        /// </summary>
        public virtual void writeExternal(TM.Util.TMDataOutput output)
        {
            output.writeShort(((int)(this.kp)));
            output.writeShort(((int)(this.ki)));
            output.writeShort(((int)(this.cra)));
            output.writeDouble(this.kpFloat);
            output.writeDouble(this.kiFloat);
            output.writeDouble(this.craFloat);
        }
        
        /// <summary>
        /// Assigns the backing fields directly, bypassing the virtual property setters, so subclass
        /// overrides of those setters do not run during deserialization.
        /// </summary>
        public virtual void readExternal(TM.Util.TMDataInput input)
        {
            this.fkp = input.readShort();
            this.fki = input.readShort();
            this.fcra = input.readShort();
            this.fkpFloat = input.readDouble();
            this.fkiFloat = input.readDouble();
            this.fcraFloat = input.readDouble();
        }
    }
    
    /// <summary>
    /// Start-motor output: whatever the CmdParamOut base serializes, followed by a list of shorts
    /// and a list of doubles, each written as a count and then its elements.
    /// </summary>
    public class MotorControllerStartMotor_Out : TM.Util.TMSocketMessages.CmdParamOut, TM.Util.ITMExternalizable, TM.Util.ITMCloneable
    {
        /// <summary>
        /// Initialized here so the lists already exist when the stream constructor calls
        /// readExternal, which adds to them rather than creating them.
        /// </summary>
        protected System.Collections.Generic.List<short> fvariabili = new System.Collections.Generic.List<short>();
        protected System.Collections.Generic.List<double> fvariabiliFloat = new System.Collections.Generic.List<double>();
        
        public MotorControllerStartMotor_Out() : 
                base()
        {
        }
        
        public MotorControllerStartMotor_Out(TM.Util.TMDataInput input)
        {
            this.readExternal(input);
        }
        
        /// <summary>
        /// The setter stores the caller's list itself, not a copy, so later changes on either side
        /// are shared. A null list is not accepted, because Equals and writeExternal read Count.
        /// </summary>
        public System.Collections.Generic.List<short> variabili
        {
            get
            {
                return this.fvariabili;
            }
            set
            {
                this.fvariabili = value;
            }
        }
        
        public System.Collections.Generic.List<double> variabiliFloat
        {
            get
            {
                return this.fvariabiliFloat;
            }
            set
            {
                this.fvariabiliFloat = value;
            }
        }
        
        /// <summary>
        /// Replaces both lists with new ones instead of emptying them, so lists a caller obtained
        /// earlier keep their contents.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            this.fvariabili = new System.Collections.Generic.List<short>();
            this.fvariabiliFloat = new System.Collections.Generic.List<double>();
        }
        
        public override void Clone(object dest)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            TM.Util.TMDataOutput output = new TM.Util.TMDataOutput(stream);
            this.writeExternal(output);
            stream.Position = 0;
            ((MotorControllerStartMotor_Out)(dest)).readExternal(new TM.Util.TMDataInput(stream));
        }
        
        /// <summary>
        /// Checks the base fields first, then compares counts before elements, so lists of
        /// different lengths are rejected without indexing past the shorter one.
        /// </summary>
        public virtual bool Equals(MotorControllerStartMotor_Out obj)
        {
            if ((obj == null))
            {
                return false;
            }
            if (!base.Equals(obj))
            {
                return false;
            }
            if ((this.variabili.Count != obj.variabili.Count))
            {
                return false;
            }
            for (int contatore = 0; (contatore < this.variabili.Count); contatore = (contatore + 1))
            {
                if ((this.variabili[contatore] != obj.variabili[contatore]))
                {
                    return false;
                }
            }
            if ((this.variabiliFloat.Count != obj.variabiliFloat.Count))
            {
                return false;
            }
            for (int contatore = 0; (contatore < this.variabiliFloat.Count); contatore = (contatore + 1))
            {
                if ((this.variabiliFloat[contatore] != obj.variabiliFloat[contatore]))
                {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// The base fields must come first, because readExternal reads the base part before the two
        /// counted lists.
        /// </summary>
        public override void writeExternal(TM.Util.TMDataOutput output)
        {
            base.writeExternal(output);
            // For example, variabili [5, 7] with an empty variabiliFloat writes the base fields,
            // the int 2, the shorts 5 and 7, then the int 0 and no doubles.
            output.writeInt(this.variabili.Count);
            for (int contatore = 0; (contatore < this.variabili.Count); contatore = (contatore + 1))
            {
                output.writeShort(((int)(this.variabili[contatore])));
            }
            output.writeInt(this.variabiliFloat.Count);
            for (int contatore = 0; (contatore < this.variabiliFloat.Count); contatore = (contatore + 1))
            {
                output.writeDouble(this.variabiliFloat[contatore]);
            }
        }
        
        /// <summary>
        /// Reads each count and then exactly that many elements; a count of zero or less adds
        /// nothing to that list.
        /// </summary>
        public override void readExternal(TM.Util.TMDataInput input)
        {
            base.readExternal(input);
            // Empties the current list instance in place, so a list handed in through the setter
            // is cleared and refilled by this call.
            this.fvariabili.Clear();
            int size = input.readInt();
            for (int contatore = 0; (contatore < size); contatore = (contatore + 1))
            {
                this.fvariabili.Add(input.readShort());
            }
            this.fvariabiliFloat.Clear();
            size = input.readInt();
            for (int contatore = 0; (contatore < size); contatore = (contatore + 1))
            {
                this.fvariabiliFloat.Add(input.readDouble());
            }
        }
    }
    
    /// <summary>
    /// Stop-motor input: a single short, trg, serialized on its own.
    /// </summary>
    public class MotorControllerStopMotor_In : TM.Util.ITMExternalizable, TM.Util.ITMCloneable
    {
        protected short ftrg;
        
        public MotorControllerStopMotor_In()
        {
        }
        
        public MotorControllerStopMotor_In(TM.Util.TMDataInput input)
        {
            this.readExternal(input);
        }
        
        public virtual short trg
        {
            get
            {
                return this.ftrg;
            }
            set
            {
                this.ftrg = value;
            }
        }
        
        public virtual void Clear()
        {
            this.ftrg = ((short)(0));
        }
        
        /// <summary>
        /// Same round-trip copy as the start-motor input; dest must be a
        /// MotorControllerStopMotor_In or the cast throws.
        /// </summary>
        public virtual void Clone(object dest)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            TM.Util.TMDataOutput output = new TM.Util.TMDataOutput(stream);
            this.writeExternal(output);
            stream.Position = 0;
            ((MotorControllerStopMotor_In)(dest)).readExternal(new TM.Util.TMDataInput(stream));
        }
        
        public virtual bool Equals(MotorControllerStopMotor_In obj)
        {
            if ((obj == null))
            {
                return false;
            }
            if ((this.trg != obj.trg))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// The record is just one short, and readExternal reads back exactly that one value.
        /// </summary>
        public virtual void writeExternal(TM.Util.TMDataOutput output)
        {
            output.writeShort(((int)(this.trg)));
        }
        
        public virtual void readExternal(TM.Util.TMDataInput input)
        {
            this.ftrg = input.readShort();
        }
    }
}
