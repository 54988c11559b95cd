/*
 * Pairs a TOParameter with a current value, an original value and a validity flag, and serializes
 * all four through TMDataOutput and TMDataInput. Clone copies by writing into a memory stream and
 * reading the bytes back into the destination.
 */
using System.IO;
using TM.Util;

namespace MotorController {
  public class TOValueParameter : ITMExternalizable, ITMCloneable {
    public TOValueParameter() {
    }
    public TOValueParameter(TMDataInput input) {
      readExternal(input);
    }
    /// <summary>
    /// Param starts as a new TOParameter and Valid as true. Clear restores exactly these defaults.
    /// </summary>
    protected TOParameter fParam = new TOParameter();
    protected double fValue;
    protected double fOrigValue;
    protected bool fValid = true;

    public virtual TOParameter Param {
      get { return fParam; }
      set {
        fParam = value;
      }
    }
    public virtual double Value {
      get { return fValue; }
      set {
        fValue = value;
      }
    }
    public virtual double OrigValue {
      get { return fOrigValue; }
      set {
        fOrigValue = value;
      }
    }
    public virtual bool Valid {
      get { return fValid; }
      set {
        fValid = value;
      }
    }
    public virtual void Clear() {
      fParam = new TOParameter();
      fValue = 0;
      fOrigValue = 0;
      fValid = true;
    }

    public virtual void Clone(object dest) {
      MemoryStream fMemoryStream = new MemoryStream();
      TMDataOutput fOutput = new TMDataOutput(fMemoryStream);
      writeExternal(fOutput);
      fMemoryStream.Position = 0;
      ((TOValueParameter)dest).readExternal(new TMDataInput(fMemoryStream));
    }
    public virtual bool Equals(TOValueParameter obj) {
      if(obj == null) return false;
      // A null Param equals only a null Param. Two non-null ones are compared with
      // TOParameter.Equals.
      if(Param == null && obj.Param != null) return false;
      if(Param != null && obj.Param == null) return false;
      if (Param != null && obj.Param != null && !Param.Equals(obj.Param)) return false;
      if(Value != obj.Value) return false;
      if(OrigValue != obj.OrigValue) return false;
      if(Valid != obj.Valid) return false;
      return true;
    }

    /// <summary>
    /// A bool flag precedes Param so that a null Param survives the round trip. True means the
    /// parameter's data follows, and false means Value comes next.
    /// </summary>
    public virtual void writeExternal(TMDataOutput output) {
      if(Param != null) {
        output.writeBool(true);
        Param.writeExternal(output);
      }
      else
        output.writeBool(false);
      output.writeDouble(Value);
      output.writeDouble(OrigValue);
      output.writeBool(Valid);
    }
    public virtual void readExternal(TMDataInput input) {
      if(input.readBool()) {
        // An existing TOParameter is reused and read into in place. Only a null fParam is replaced
        // with a new instance.
        if(fParam == null) fParam = new TOParameter();
        fParam.readExternal(input);
      }
      else
        fParam = null;
      fValue = input.readDouble();
      fOrigValue = input.readDouble();
      fValid = input.readBool();
    }
  }
}
