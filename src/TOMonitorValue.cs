/*
 * Describes one monitored value by an index, a name, a code, a unit, a decimal count, an integer
 * Min/Max range and a type string. writeExternal sends Index and Decimal through writeByte and the
 * range through writeInt. readExternal reads each field back with the matching method in the same
 * order, so reordering or changing the width on one side breaks the other. Clone copies through a
 * memory stream using that pair, and Equals compares all eight fields.
 */
namespace MotorController
{
  using System;
  using System.IO;
  using System.Windows.Forms;
  using TM.Util;

  public class TOMonitorValue : ITMExternalizable, ITMCloneable
  {
    /// <summary>
    /// Held as an int but stored in the stream with the byte methods; see writeExternal.
    /// </summary>
    protected Int32 fIndex;
    protected String fName = "";
    protected String fCode = "";
    protected String fUnit = "";
    /// <summary>
    /// Also held as an int and stored with the byte methods, like Index.
    /// </summary>
    protected Int32 fDecimal;
    protected Int32 fMin;
    protected Int32 fMax;
    protected String fType = "";
    // Konstruktoren
    public TOMonitorValue()
    {
    }
    public TOMonitorValue(TMDataInput input)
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
    public virtual string Code
    {
      get
      {
        return fCode;
      }
      set
      {
        fCode = value;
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
    public virtual int Decimal
    {
      get
      {
        return fDecimal;
      }
      set
      {
        fDecimal = value;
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
      // Zeroes the ints and empties the strings, the same values the initializers give, so a
      // cleared object equals a new one.
      fIndex = 0;
      fName = "";
      fCode = "";
      fUnit = "";
      fDecimal = 0;
      fMin = 0;
      fMax = 0;
      fType = "";
    }
    public virtual void Clone(Object dest)
    {
      // Copies by serializing into a memory stream and deserializing into dest, which must be a
      // TOMonitorValue or the cast throws.
      MemoryStream MemStream = new MemoryStream();
      TMDataOutput Output = new TMDataOutput(MemStream);
      this.writeExternal(Output);
      // Reset before reading, or the reader would start past the written data.
      MemStream.Position = 0;
      ((TOMonitorValue)dest).readExternal(new TMDataInput(MemStream));
    }
    public virtual bool Equals(TOMonitorValue obj)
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
      // Each string field uses the same three-step check. One null and one set value is unequal,
      // two nulls fall through as equal, and two set values are compared by text, so null and
      // empty differ.
      if ((this.Name != null) && (obj.Name == null))
        return false;
      if ((this.Name != null) && (obj.Name != null))
        if (this.Name != obj.Name)
          return false;
      // Vergleiche Property "Code"
      if ((this.Code == null) && (obj.Code != null))
        return false;
      if ((this.Code != null) && (obj.Code == null))
        return false;
      if ((this.Code != null) && (obj.Code != null))
        if (this.Code != obj.Code)
          return false;
      // Vergleiche Property "Unit"
      if ((this.Unit == null) && (obj.Unit != null))
        return false;
      if ((this.Unit != null) && (obj.Unit == null))
        return false;
      if ((this.Unit != null) && (obj.Unit != null))
        if (this.Unit != obj.Unit)
          return false;
      // Vergleiche Property "Decimal"
      if (this.Decimal != obj.Decimal)
        return false;
      // Vergleiche Property "Min"
      if (this.Min != obj.Min)
        return false;
      // Vergleiche Property "Max"
      if (this.Max != obj.Max)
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
      // Index and Decimal go through writeByte although their properties are int; readExternal
      // pairs them with readByte, so both sides must keep the same width.
      output.writeByte(Index);
      output.writeString(Name);
      output.writeString(Code);
      output.writeString(Unit);
      output.writeByte(Decimal);
      output.writeInt(Min);
      output.writeInt(Max);
      output.writeString(Type);
    }
    public virtual void readExternal(TMDataInput input)
    {
      // Felder neu initialisieren
      fIndex = input.readByte();
      fName = input.readString();
      fCode = input.readString();
      fUnit = input.readString();
      fDecimal = input.readByte();
      fMin = input.readInt();
      fMax = input.readInt();
      fType = input.readString();
    }
  }
}
