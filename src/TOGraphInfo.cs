/*
 * Holds one graph description: a label, a unit, an integer Min/Max range and an ordered list of
 * line entries, and moves it through the TM.Util binary stream. writeExternal writes the scalar
 * fields, then a line count, then a presence flag for each slot, handing each non-null line to
 * TOGraphLineInfo.writeExternal. readExternal reads that same sequence in the same order, so the
 * two methods must be changed together. Clone and the stream constructor both reuse this pair.
 */
namespace MotorController
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Windows.Forms;
  using TM.Util;

  public class TOGraphInfo : ITMExternalizable, ITMCloneable
  {
    protected Int32 fMin;
    protected Int32 fMax;
    protected String fLabel = "";
    protected String fUnit = "";
    /// <summary>
    /// Slots may hold null; serialization and Equals both keep null slots in place instead of
    /// dropping them.
    /// </summary>
    protected List<TOGraphLineInfo> fLines = new List<TOGraphLineInfo>();
    // Konstruktoren
    public TOGraphInfo()
    {
    }
    public TOGraphInfo(TMDataInput input)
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
    public List<TOGraphLineInfo> Lines
    {
      get
      {
        return fLines;
      }
      set
      {
        fLines = value;
      }
    }
    // Methoden
    public virtual void Clear()
    {
      fLabel = "";
      fMin = 0;
      fMax = 0;
      fUnit = "";
      // A new list is assigned rather than clearing the old one, so a list taken earlier through
      // Lines keeps its entries.
      fLines = new List<TOGraphLineInfo>();
    }
    public virtual void Clone(Object dest)
    {
      // Copies by round trip: the state is written to a memory stream and read back into dest,
      // which must be a TOGraphInfo or the cast throws. dest receives freshly built
      // TOGraphLineInfo objects, not shared references.
      MemoryStream MemStream = new MemoryStream();
      TMDataOutput Output = new TMDataOutput(MemStream);
      this.writeExternal(Output);
      // Rewinds so the reader starts at the first byte just written rather than at the end of the
      // stream.
      MemStream.Position = 0;
      ((TOGraphInfo)dest).readExternal(new TMDataInput(MemStream));
    }
    public virtual bool Equals(TOGraphInfo obj)
    {
      // Ist das zu vergleichende Objekt "null"?
      if (obj == null)
        return false;
      // Vergleiche Property "Label"
      if ((this.Label == null) && (obj.Label != null))
        return false;
      if ((this.Label != null) && (obj.Label == null))
        return false;
      if ((this.Label != null) && (obj.Label != null))
        if (this.Label != obj.Label)
          return false;
      // Vergleiche Property "Min"
      if (this.Min != obj.Min)
        return false;
      // Vergleiche Property "Max"
      if (this.Max != obj.Max)
        return false;
      // Vergleiche Property "Unit"
      if ((this.Unit == null) && (obj.Unit != null))
        return false;
      if ((this.Unit != null) && (obj.Unit == null))
        return false;
      if ((this.Unit != null) && (obj.Unit != null))
        if (this.Unit != obj.Unit)
          return false;
      // Vergleiche Property "Lines"
      if (this.Lines.Count != obj.Lines.Count)
        return false;
      // The counts already match, so obj.Lines[i] stays in range; lines are compared pairwise, so
      // the same lines in another order are unequal.
      for (int i = 0; i < this.Lines.Count; i++)
      {
        if ((this.Lines[i] == null) && (obj.Lines[i] != null))
          return false;
        if ((this.Lines[i] != null) && (obj.Lines[i] == null))
          return false;
        if ((this.Lines[i] != null) && (obj.Lines[i] != null))
          if (!this.Lines[i].Equals((TOGraphLineInfo)obj.Lines[i]))
            return false;
      }
      return true;
    }
    // ITMExternalizable Members
    public virtual void writeExternal(TMDataOutput output)
    {
      output.writeString(Label);
      output.writeInt(Min);
      output.writeInt(Max);
      output.writeString(Unit);
      // Example: Lines = [A, null] writes 2, true, A's Data, Name and Color, then false;
      // readExternal rebuilds that same two-slot list.
      output.writeInt(Lines.Count);
      for (int i = 0; i < Lines.Count; i++)
      {
        if (Lines[i] != null)
        {
          output.writeBool(true);
          this.Lines[i].writeExternal(output);
        }
        else
          output.writeBool(false);
      }
    }
    public virtual void readExternal(TMDataInput input)
    {
      // Felder neu initialisieren
      fLabel = input.readString();
      fMin = input.readInt();
      fMax = input.readInt();
      fUnit = input.readString();
      // Cleared in place, so a list reference taken from Lines beforehand sees the newly read
      // entries.
      fLines.Clear();
      int l_count = input.readInt();
      for (int i = 0; i < l_count; i++)
        fLines.Add(input.readBool() ? new TOGraphLineInfo(input) : null);
    }
  }
}
