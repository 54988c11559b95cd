/*
 * Describes one parameter by index, name, unit, integer Min/Max range, a double Value, a
 * description, a code name and a type string. Each field is written by writeExternal and read back
 * by readExternal in the same position, and Clone and the stream constructor both rely on that
 * pairing to rebuild an instance. Equals compares all nine fields. Strings are compared by value,
 * with null distinct from empty, and Value by exact double comparison.
 */
namespace MotorController
{
  using System;
  using System.IO;
  using System.Windows.Forms;
  using TM.Util;

  public class TOParameter : ITMExternalizable, ITMCloneable
  {
    protected Int32 fIndex;
    protected String fName = "";
    protected String fUnit = "";
    protected Int32 fMin;
    /// <summary>
    /// Max starts at 32767 rather than zero, and Clear restores the same value, so a cleared object
    /// equals a new one.
    /// </summary>
    protected Int32 fMax = 32767;
    /// <summary>
    /// The only floating-point field; it goes through the stream's double methods while Min and Max
    /// use the int methods.
    /// </summary>
    protected Double fValue;
    protected String fDescription = "";
    protected String fCodeName = "";
    protected String fType = "";
    // Konstruktoren
    public TOParameter()
    {
    }
    /// <summary>
    /// The field initializers, including Max's default, run before this call, and readExternal then
    /// overwrites each field.
    /// </summary>
    public TOParameter(TMDataInput input)
    {
      readExternal(input);
    }
    // Properties
    public virtual int Index
    {
      get
      {
        return fIndex;
      }
      set
      {
        fIndex = value;
      }
    }
    public virtual string Name
    {
      get
      {
        return fName;
      }
      set
      {
        fName = value;
      }
    }
    public virtual string Unit
    {
      get
      {
        return fUnit;
      }
      set
      {
        fUnit = value;
      }
    }
    public virtual int Min
    {
      get
      {
        return fMin;
      }
      set
      {
        fMin = value;
      }
    }
    public virtual int Max
    {
      get
      {
        return fMax;
      }
      set
      {
        fMax = value;
      }
    }
    public virtual double Value
    {
      get
      {
        return fValue;
      }
      set
      {
        fValue = value;
      }
    }
    public virtual string Description
    {
      get
      {
        return fDescription;
      }
      set
      {
        fDescription = value;
      }
    }
    public virtual string CodeName
    {
      get
      {
        return fCodeName;
      }
      set
      {
        fCodeName = value;
      }
    }
    public virtual string Type
    {
      get
      {
        return fType;
      }
      set
      {
        fType = value;
      }
    }
    // Methoden
    public virtual void Clear()
    {
      fIndex = 0;
      fName = "";
      fUnit = "";
      fMin = 0;
      // Matches the initializer on fMax; changing one without the other would make a cleared
      // parameter differ from a new one.
      fMax = 32767;
      fValue = 0;
      fDescription = "";
      fCodeName = "";
      fType = "";
    }
    public virtual void Clone(Object dest)
    {
      // Writes this parameter to a memory stream and reads it back into dest, which must be a
      // TOParameter; dest's previous values are all replaced.
      MemoryStream MemStream = new MemoryStream();
      TMDataOutput Output = new TMDataOutput(MemStream);
      this.writeExternal(Output);
      // Rewinds so the reader begins at the first written byte.
      MemStream.Position = 0;
      ((TOParameter)dest).readExternal(new TMDataInput(MemStream));
    }
    public virtual bool Equals(TOParameter obj)
    {
      // Ist das zu vergleichende Objekt "null"?
      if (obj == null)
        return false;
      // Vergleiche Property "Index"
      if (this.Index != obj.Index)
        return false;
      // Vergleiche Property "Name"
      if ((this.Name == null) && (obj.Name != null))
        return false;
      // A null Name equals only another null Name, and two set names must have identical text.
      if ((this.Name != null) && (obj.Name == null))
        return false;
      if ((this.Name != null) && (obj.Name != null))
        if (this.Name != obj.Name)
          return false;
      // Vergleiche Property "Unit"
      if ((this.Unit == null) && (obj.Unit != null))
        return false;
      if ((this.Unit != null) && (obj.Unit == null))
        return false;
      if ((this.Unit != null) && (obj.Unit != null))
        if (this.Unit != obj.Unit)
          return false;
      // Vergleiche Property "Min"
      if (this.Min != obj.Min)
        return false;
      // Vergleiche Property "Max"
      if (this.Max != obj.Max)
        return false;
      // Vergleiche Property "Value"
      if (this.Value != obj.Value)
        return false;
      // Vergleiche Property "Description"
      if ((this.Description == null) && (obj.Description != null))
        return false;
      // The text fields Description, CodeName and Type use the same null-aware comparison as Name
      // and Unit.
      if ((this.Description != null) && (obj.Description == null))
        return false;
      if ((this.Description != null) && (obj.Description != null))
        if (this.Description != obj.Description)
          return false;
      // Vergleiche Property "CodeName"
      if ((this.CodeName == null) && (obj.CodeName != null))
        return false;
      if ((this.CodeName != null) && (obj.CodeName == null))
        return false;
      if ((this.CodeName != null) && (obj.CodeName != null))
        if (this.CodeName != obj.CodeName)
          return false;
      // Vergleiche Property "Type"
      if ((this.Type == null) && (obj.Type != null))
        return false;
      if ((this.Type != null) && (obj.Type == null))
        return false;
      if ((this.Type != null) && (obj.Type != null))
        if (this.Type != obj.Type)
          return false;
      return true;
    }
    // ITMExternalizable Members
    public virtual void writeExternal(TMDataOutput output)
    {
      // Index is written with writeByte although the property is an int; readExternal reads it
      // with readByte, so the two must change together.
      output.writeByte(Index);
      output.writeString(Name);
      output.writeString(Unit);
      output.writeInt(Min);
      output.writeInt(Max);
      // Value sits between Max and Description in the stream and is read back with readDouble at
      // the same position.
      output.writeDouble(Value);
      output.writeString(Description);
      output.writeString(CodeName);
      output.writeString(Type);
    }
    public virtual void readExternal(TMDataInput input)
    {
      // Felder neu initialisieren
      fIndex = input.readByte();
      // Fields come back in writeExternal's order: Index as a byte, Name, Unit, Min, Max, Value as
      // a double, Description, CodeName, Type.
      fName = input.readString();
      fUnit = input.readString();
      fMin = input.readInt();
      fMax = input.readInt();
      fValue = input.readDouble();
      fDescription = input.readString();
      fCodeName = input.readString();
      fType = input.readString();
    }
  }
}
