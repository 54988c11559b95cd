/*
 * Describes one indicator by a bit number, a label and an alarm flag. These are serialized in the
 * order Bit, Label, Alarm. Clone copies an instance by writing it to a memory stream and reading
 * it back into the destination. Equals checks the same three fields.
 */
namespace MotorController
{
  using System;
  using System.IO;
  using System.Windows.Forms;
  using TM.Util;

  public class TOLedInfo : ITMExternalizable, ITMCloneable
  {
    protected Int32 fBit;
    protected Boolean fAlarm;
    protected String fLabel = "";
    // Konstruktoren
    public TOLedInfo()
    {
    }
    public TOLedInfo(TMDataInput input)
    {
      readExternal(input);
    }
    // Properties
    public virtual int Bit
    {
      get
      {
        return fBit;
      }
      set
      {
        fBit = value;
      }
    }
    public virtual string Label
    {
      get
      {
        return fLabel;
      }
      set
      {
        fLabel = value;
      }
    }
    public virtual bool Alarm
    {
      get
      {
        return fAlarm;
      }
      set
      {
        fAlarm = value;
      }
    }
    // Methoden
    public virtual void Clear()
    {
      // Restores the same values a new instance starts with, so Clear followed by Equals against a
      // new TOLedInfo returns true.
      fBit = 0;
      fLabel = "";
      fAlarm = false;
    }
    public virtual void Clone(Object dest)
    {
      MemoryStream MemStream = new MemoryStream();
      TMDataOutput Output = new TMDataOutput(MemStream);
      this.writeExternal(Output);
      // Without rewinding, the reader would start at the end of the stream.
      MemStream.Position = 0;
      ((TOLedInfo)dest).readExternal(new TMDataInput(MemStream));
    }
    public virtual bool Equals(TOLedInfo obj)
    {
      // Ist das zu vergleichende Objekt "null"?
      if (obj == null)
        return false;
      // Vergleiche Property "Bit"
      if (this.Bit != obj.Bit)
        return false;
      // Vergleiche Property "Label"
      if ((this.Label == null) && (obj.Label != null))
        return false;
      // The fields are checked in the order Bit, Label, Alarm, and the first mismatch returns
      // false; a null Label differs from an empty one.
      if ((this.Label != null) && (obj.Label == null))
        return false;
      if ((this.Label != null) && (obj.Label != null))
        if (this.Label != obj.Label)
          return false;
      // Vergleiche Property "Alarm"
      if (this.Alarm != obj.Alarm)
        return false;
      return true;
    }
    // ITMExternalizable Members
    public virtual void writeExternal(TMDataOutput output)
    {
      // Bit is written as a full int and Alarm as a bool; readExternal must call readInt,
      // readString and readBool in this same order.
      output.writeInt(Bit);
      output.writeString(Label);
      output.writeBool(Alarm);
    }
    public virtual void readExternal(TMDataInput input)
    {
      // Felder neu initialisieren
      fBit = input.readInt();
      fLabel = input.readString();
      fAlarm = input.readBool();
    }
  }
}
