/*
 * Describes one graph line by its data string, name and integer color, and copies it through the
 * TM.Util binary stream. TOGraphInfo writes and reads one of these for each non-null line slot.
 * writeExternal and readExternal share the order Data, Name, Color, which both Clone and the
 * stream constructor depend on.
 */
namespace MotorController
{
  using System;
  using System.IO;
  using System.Windows.Forms;
  using TM.Util;

  public class TOGraphLineInfo : ITMExternalizable, ITMCloneable
  {
    protected Int32 fColor;
    protected String fData = "";
    protected String fName = "";
    // Konstruktoren
    public TOGraphLineInfo()
    {
    }
    public TOGraphLineInfo(TMDataInput input)
    {
      readExternal(input);
    }
    // Properties
    public virtual string Data
    {
      get
      {
        return fData;
      }
      set
      {
        fData = value;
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
    public virtual int Color
    {
      get
      {
        return fColor;
      }
      set
      {
        fColor = value;
      }
    }
    // Methoden
    public virtual void Clear()
    {
      fData = "";
      fName = "";
      fColor = 0;
    }
    public virtual void Clone(Object dest)
    {
      // Writes this object to a memory stream and reads it back into dest, which must be a
      // TOGraphLineInfo; every field of dest is overwritten.
      MemoryStream MemStream = new MemoryStream();
      TMDataOutput Output = new TMDataOutput(MemStream);
      this.writeExternal(Output);
      // Reset to the start so the reader sees the bytes just written.
      MemStream.Position = 0;
      ((TOGraphLineInfo)dest).readExternal(new TMDataInput(MemStream));
    }
    public virtual bool Equals(TOGraphLineInfo obj)
    {
      // Ist das zu vergleichende Objekt "null"?
      if (obj == null)
        return false;
      // Vergleiche Property "Data"
      if ((this.Data == null) && (obj.Data != null))
        return false;
      // If both are null the check falls through as equal; only when both are set is the text
      // compared, by value.
      if ((this.Data != null) && (obj.Data == null))
        return false;
      if ((this.Data != null) && (obj.Data != null))
        if (this.Data != obj.Data)
          return false;
      // Vergleiche Property "Name"
      if ((this.Name == null) && (obj.Name != null))
        return false;
      if ((this.Name != null) && (obj.Name == null))
        return false;
      if ((this.Name != null) && (obj.Name != null))
        if (this.Name != obj.Name)
          return false;
      // Vergleiche Property "Color"
      if (this.Color != obj.Color)
        return false;
      return true;
    }
    // ITMExternalizable Members
    public virtual void writeExternal(TMDataOutput output)
    {
      // The field order here is the stream format; readExternal and any saved data depend on it.
      output.writeString(Data);
      output.writeString(Name);
      output.writeInt(Color);
    }
    public virtual void readExternal(TMDataInput input)
    {
      // Felder neu initialisieren
      fData = input.readString();
      fName = input.readString();
      fColor = input.readInt();
    }
  }
}
