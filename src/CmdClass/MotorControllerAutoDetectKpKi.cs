/*
 * Defines the input and output payloads of a command that auto-detects kp and ki. The input
 * carries kp, ki and cra; the output carries kp and ki after whatever fields CmdParamOut adds.
 * Each class writes its fields in a fixed order in writeExternal and reads them back in the same
 * order in readExternal, and the stream constructors depend on that. Clone copies by writing to an
 * in-memory stream, rewinding it, then reading into the destination.
 */
using System;
using System.IO;

using MotorController;
using TM.Util.TMSocketMessages;
using TM.Util;

namespace MotorController.CmdClass
{
	/// <summary>
	/// Input payload: kp, ki and cra, written as three shorts in that order.
	/// </summary>
	public class MotorControllerAutoDetectKpKi_In:ITMExternalizable,ITMCloneable
	{
		protected short fkp;
		protected short fki;
		protected short fcra;

		public MotorControllerAutoDetectKpKi_In()
		{
		}
		public MotorControllerAutoDetectKpKi_In(TMDataInput input)
		{
			// Consumes all three shorts at once, so the stream must be positioned at the start of
			// this payload.
			readExternal(input);
		}
		public virtual short kp
		{
			get
			{
				return(fkp);
			}
			set
			{
				fkp = value;
			}
		}
		public virtual short ki
		{
			get
			{
				return(fki);
			}
			set
			{
				fki = value;
			}
		}
		public virtual short cra
		{
			get
			{
				return(fcra);
			}
			set
			{
				fcra = value;
			}
		}
		public virtual void Clear()
		{
			fkp=0;
			fki=0;
			fcra=0;
		}
		/// <summary>
		/// dest must be a MotorControllerAutoDetectKpKi_In or the cast throws; its current fields
		/// are overwritten.
		/// </summary>
		public virtual void Clone(Object dest)
		{
			MemoryStream ms = new MemoryStream();
			TMDataOutput output = new TMDataOutput(ms);
			writeExternal(output);
			// Rewinding is required, otherwise the read would start at the end of the written
			// data.
			ms.Position=0;
			((MotorControllerAutoDetectKpKi_In)dest).readExternal(new TMDataInput(ms));
		}
		/// <summary>
		/// This is an overload and does not override Object.Equals; a null argument returns false.
		/// </summary>
		public virtual bool Equals(MotorControllerAutoDetectKpKi_In obj)
		{
			if ((object)obj==null)
			{
				return false;
			}
			if (kp!=obj.kp)
			{
				return false;
			}
			if (ki!=obj.ki)
			{
				return false;
			}
			if (cra!=obj.cra)
			{
				return false;
			}
			return true;
		}
		public virtual void writeExternal(TMDataOutput output)
		{
			output.writeShort(kp);
			output.writeShort(ki);
			output.writeShort(cra);
		}
		public virtual void readExternal(TMDataInput input)
		{
			fkp=input.readShort();
			fki=input.readShort();
			fcra=input.readShort();
		}
	}

	/// <summary>
	/// Output payload: the base CmdParamOut part comes first, then kp and ki.
	/// </summary>
	public class MotorControllerAutoDetectKpKi_Out:CmdParamOut,ITMExternalizable,ITMCloneable
	{
		protected short fkp;
		protected short fki;

		public MotorControllerAutoDetectKpKi_Out()
		{
		}
		public MotorControllerAutoDetectKpKi_Out(TMDataInput input)
		{
			readExternal(input);
		}
		public virtual short kp
		{
			get
			{
				return(fkp);
			}
			set
			{
				fkp = value;
			}
		}
		public virtual short ki
		{
			get
			{
				return(fki);
			}
			set
			{
				fki = value;
			}
		}
		public override void Clear()
		{
			base.Clear();
			fkp=0;
			fki=0;
		}
		public override void Clone(Object dest)
		{
			MemoryStream ms = new MemoryStream();
			TMDataOutput output = new TMDataOutput(ms);
			writeExternal(output);
			ms.Position=0;
			((MotorControllerAutoDetectKpKi_Out)dest).readExternal(new TMDataInput(ms));
		}
		public virtual bool Equals(MotorControllerAutoDetectKpKi_Out obj)
		{
			if ((object)obj==null)
			{
				return false;
			}
			// Base fields are compared first, so objects with matching kp and ki are still unequal
			// if their base parts differ.
			if (!base.Equals((CmdParamOut)obj))
			{
				return false;
			}
			if (kp!=obj.kp)
			{
				return false;
			}
			if (ki!=obj.ki)
			{
				return false;
			}
			return true;
		}
		public override void writeExternal(TMDataOutput output)
		{
			base.writeExternal(output);
			output.writeShort(kp);
			output.writeShort(ki);
		}
		public override void readExternal(TMDataInput input)
		{
			// Must mirror the order in writeExternal: base part, then kp, then ki.
			base.readExternal(input);
			fkp=input.readShort();
			fki=input.readShort();
		}
	}
}
