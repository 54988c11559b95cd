/*
 * Pairs a label string with a value string and gives them value equality, a reset and a copy
 * through the TM.Util binary stream. The stream layout is Label followed by Value. readExternal
 * must read the two strings in that order. Clone relies on that round trip to give dest its own
 * copy.
 */
namespace MotorController
{
  using System;
  using System.IO;
  using System.Windows.Forms;
  using TM.Util;

  public class TOLabelAndValue : ITMExternalizable, ITMCloneable
  {
    protected String fLabel = "";
    protected String fValue = "";
    // Konstruktoren
    public TOLabelAndValue()
    {
    }
    public TOLabelAndValue(TMDataInput input)
    {
      readExternal(input);
    }
    // Properties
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
    public virtual string Value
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
    // Methoden
    public virtual void Clear()
    {
      fLabel = "";
      // Resets to empty strings rather than null, matching the field initializers, so a cleared
      // object equals a freshly constructed one.
      fValue = "";
    }
    public virtual void Clone(Object dest)
    {
      MemoryStream MemStream = new MemoryStream();
      TMDataOutput Output = new TMDataOutput(MemStream);
      this.writeExternal(Output);
      // Rewinds so readExternal starts at the beginning of what was written.
      MemStream.Position = 0;
      ((TOLabelAndValue)dest).readExternal(new TMDataInput(MemStream));
    }
    public virtual bool Equals(TOLabelAndValue obj)
    {
      // Ist das zu vergleichende Objekt "null"?
      if (obj == null)
        return false;
      // Vergleiche Property "Label"
      if ((this.Label == null) && (obj.Label != null))
        return false;
      // A null Label equals only another null Label, so null and an empty string count as
      // different.
      if ((this.Label != null) && (obj.Label == null))
        return false;
      if ((this.Label != null) && (obj.Label != null))
        if (this.Label != obj.Label)
          return false;
      // Vergleiche Property "Value"
      if ((this.Value == null) && (obj.Value != null))
        return false;
      if ((this.Value != null) && (obj.Value == null))
        return false;
      if ((this.Value != null) && (obj.Value != null))
        if (this.Value != obj.Value)
          return false;
      return true;
    }
    // ITMExternalizable Members
    public virtual void writeExternal(TMDataOutput output)
    {
      // Label is written before Value, and readExternal must use the same order.
      output.writeString(Label);
      output.writeString(Value);
    }
    public virtual void readExternal(TMDataInput input)
    {
      // Felder neu initialisieren
      fLabel = input.readString();
      fValue = input.readString();
    }
  }
}
