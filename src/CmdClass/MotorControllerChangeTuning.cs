/*
 * Carries the arguments and the result of a tuning change as message parameters. The _In class
 * holds kp, ki and cra, and the _Out class holds kp and ki on top of what CmdParamOut holds, each
 * both as a short and as a double. Both classes serialize through TMDataOutput and TMDataInput in
 * one fixed field order, and Clone goes through that same serialization. The stream carries no
 * field names, so readExternal must read exactly the order writeExternal writes.
 */
using System;
using System.IO;
using TM.Util;
using TM.Util.TMSocketMessages;

namespace MotorController.CmdClass {

  public class MotorControllerChangeTuning_In : ITMExternalizable, ITMCloneable {
    public MotorControllerChangeTuning_In() {
    }
    public MotorControllerChangeTuning_In(TMDataInput input) {
      readExternal(input);
    }
    /// <summary>
    /// The short and double forms are independent fields, so setting kp leaves kpFloat as it was,
    /// and writeExternal always writes both.
    /// </summary>
    protected short fkp;
    protected short fki;
    protected short fcra;
    protected double fkpFloat;
    protected double fkiFloat;
    protected double fcraFloat;

    public virtual short kp {
      get { return fkp; }
      set {
        fkp = value;
      }
    }
    public virtual short ki {
      get { return fki; }
      set {
        fki = value;
      }
    }
    public virtual short cra {
      get { return fcra; }
      set {
        fcra = value;
      }
    }
    public virtual double kpFloat {
      get { return fkpFloat; }
      set {
        fkpFloat = value;
      }
    }
    public virtual double kiFloat {
      get { return fkiFloat; }
      set {
        fkiFloat = value;
      }
    }
    public virtual double craFloat {
      get { return fcraFloat; }
      set {
        fcraFloat = value;
      }
    }

    /// <summary>
    /// Resets all six fields to zero, both the integer and the floating forms.
    /// </summary>
    public virtual void Clear() {
      fkp = 0;
      fki = 0;
      fcra = 0;
      fkpFloat = 0;
      fkiFloat = 0;
      fcraFloat = 0;
    }

    /// <summary>
    /// Copies by writing this object into a memory stream and reading it back into dest. dest must
    /// therefore be a MotorControllerChangeTuning_In, or the cast throws InvalidCastException, and
    /// it receives exactly the fields writeExternal writes.
    /// </summary>
    public virtual void Clone(object dest) {
      MemoryStream fMemoryStream = new MemoryStream();
      TMDataOutput fOutput = new TMDataOutput(fMemoryStream);
      writeExternal(fOutput);
      // Rewinds the stream so readExternal starts from the first byte written.
      fMemoryStream.Position = 0;
      ((MotorControllerChangeTuning_In)dest).readExternal(new TMDataInput(fMemoryStream));
    }
    /// <summary>
    /// This overloads rather than overrides Object.Equals, so it only runs when the argument's
    /// static type is MotorControllerChangeTuning_In. Doubles are compared with !=, so a NaN in any
    /// floating field makes two otherwise identical objects unequal.
    /// </summary>
    public virtual bool Equals(MotorControllerChangeTuning_In obj) {
      if(obj == null) return false;
      if(kp != obj.kp) return false;
      if(ki != obj.ki) return false;
      if(cra != obj.cra) return false;
      if(kpFloat != obj.kpFloat) return false;
      if(kiFloat != obj.kiFloat) return false;
      if(craFloat != obj.craFloat) return false;
      return true;
    }

    /// <summary>
    /// The stream order is kp, ki, cra, kpFloat, kiFloat, craFloat. A field added here must be
    /// added at the same place in readExternal, or every later value is read from the wrong bytes.
    /// </summary>
    public virtual void writeExternal(TMDataOutput output) {
      output.writeShort(kp);
      output.writeShort(ki);
      output.writeShort(cra);
      output.writeDouble(kpFloat);
      output.writeDouble(kiFloat);
      output.writeDouble(craFloat);
    }
    /// <summary>
    /// Assigns the backing fields directly rather than through the virtual setters, so an
    /// overridden setter is not run while reading.
    /// </summary>
    public virtual void readExternal(TMDataInput input) {
      fkp = input.readShort();
      fki = input.readShort();
      fcra = input.readShort();
      fkpFloat = input.readDouble();
      fkiFloat = input.readDouble();
      fcraFloat = input.readDouble();
    }
  }

  /// <summary>
  /// The answer form, whose stream holds the CmdParamOut fields first and then kp, ki, kpFloat and
  /// kiFloat.
  /// </summary>
  public class MotorControllerChangeTuning_Out : CmdParamOut, ITMExternalizable, ITMCloneable {
    public MotorControllerChangeTuning_Out() {
    }
    public MotorControllerChangeTuning_Out(TMDataInput input) {
      readExternal(input);
    }
    protected short fkp;
    protected short fki;
    protected double fkpFloat;
    protected double fkiFloat;

    public virtual short kp {
      get { return fkp; }
      set {
        fkp = value;
      }
    }
    public virtual short ki {
      get { return fki; }
      set {
        fki = value;
      }
    }
    public virtual double kpFloat {
      get { return fkpFloat; }
      set {
        fkpFloat = value;
      }
    }
    public virtual double kiFloat {
      get { return fkiFloat; }
      set {
        fkiFloat = value;
      }
    }
    /// <summary>
    /// Calls base.Clear first, so the CmdParamOut part is reset as well as the four gains.
    /// </summary>
    public override void Clear() {
      base.Clear();
      fkp = 0;
      fki = 0;
      fkpFloat = 0;
      fkiFloat = 0;
    }

    /// <summary>
    /// Uses the same stream round trip as the input class, which here also copies the CmdParamOut
    /// fields because writeExternal and readExternal include them.
    /// </summary>
    public override void Clone(object dest) {
      MemoryStream fMemoryStream = new MemoryStream();
      TMDataOutput fOutput = new TMDataOutput(fMemoryStream);
      writeExternal(fOutput);
      fMemoryStream.Position = 0;
      ((MotorControllerChangeTuning_Out)dest).readExternal(new TMDataInput(fMemoryStream));
    }
    /// <summary>
    /// The cast to Object makes the null test a reference comparison. After it, base.Equals must
    /// hold before the own fields are compared.
    /// </summary>
    public virtual bool Equals(MotorControllerChangeTuning_Out obj) {
      if((Object)obj == null) return false;
      if(!base.Equals(obj)) return false;
      if(kp != obj.kp) return false;
      if(ki != obj.ki) return false;
      if(kpFloat != obj.kpFloat) return false;
      if(kiFloat != obj.kiFloat) return false;
      return true;
    }

    /// <summary>
    /// The base fields go first here and are read first in readExternal. Changing the order on one
    /// side only would shift every value read.
    /// </summary>
    public override void writeExternal(TMDataOutput output) {
      base.writeExternal(output);
      output.writeShort(kp);
      output.writeShort(ki);
      output.writeDouble(kpFloat);
      output.writeDouble(kiFloat);
    }
    public override void readExternal(TMDataInput input) {
      base.readExternal(input);
      fkp = input.readShort();
      fki = input.readShort();
      fkpFloat = input.readDouble();
      fkiFloat = input.readDouble();
    }
  }

}
