using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using TM.Util;

namespace MotorController {
  /// <summary>
  /// Serialisable program setup: port settings, parameter indices and offsets, and the lists that
  /// describe graphs, parameters, monitor values and board status. The defaults in the field
  /// initialisers are repeated in Clear.
  /// </summary>
  public class TOSetup : ITMExternalizable, ITMCloneable {
    public TOSetup() {
    }
    public TOSetup(TMDataInput input) {
      readExternal(input);
    }
    protected string fTitle1 = "";
    protected string fTitle2 = "";
    protected string fComPort = "";
    /// <summary>
    /// Clear restores 9600, 250, 3, 10, 3 and 19. A default changed here must be changed there too,
    /// or a cleared setup differs from a new one.
    /// </summary>
    protected int fBaudRate = 9600;
    protected int fReadDelay = 250;
    protected int fTentativiMassimi = 3;
    protected int fAlgorithmTypeIndex = 10;
    protected int fMaxSpeedParameterIndex = 3;
    protected int fMaxPositionParameterIndex = 19;
    protected List<string> fComDisponibili = new List<string>();
    protected int fMonitorOffset = 0;
    protected int fMonitorPositionOffset = 0;
    protected int fOutputOffset = 0;
    protected int fOutputPositionOffset = 0;
    protected int fParameterOffset = 0;
    protected int fMinSpeed = 0;
    protected int fMaxSpeed = 0;
    protected int fMinPosition = 0;
    protected int fMaxPosition = 0;
    protected List<TOGraphInfo> fGraphs = new List<TOGraphInfo>();
    protected List<TOGraphInfo> fGraphsPosition = new List<TOGraphInfo>();
    protected List<TOParameter> fParameters = new List<TOParameter>();
    protected List<TOMonitorValue> fMonitorValues = new List<TOMonitorValue>();
    protected List<TOMonitorValue> fMonitorPositionsValues = new List<TOMonitorValue>();
    protected List<TOLabelAndValue> fBoardStatusInfo = new List<TOLabelAndValue>();
    protected int fBoardStatusLedProperty = 0;
    protected List<TOLedInfo> fBoardStatusLed = new List<TOLedInfo>();
    protected List<string> fAlgorithmDesk = new List<string>();

    public virtual string Title1 {
      get { return fTitle1; }
      set {
        fTitle1 = value;
      }
    }
    public virtual string Title2 {
      get { return fTitle2; }
      set {
        fTitle2 = value;
      }
    }
    public virtual string ComPort {
      get { return fComPort; }
      set {
        fComPort = value;
      }
    }
    public virtual int BaudRate {
      get { return fBaudRate; }
      set {
        fBaudRate = value;
      }
    }
    public virtual int ReadDelay {
      get { return fReadDelay; }
      set {
        fReadDelay = value;
      }
    }
    public virtual int TentativiMassimi {
      get { return fTentativiMassimi; }
      set {
        fTentativiMassimi = value;
      }
    }
    public virtual int AlgorithmTypeIndex {
      get { return fAlgorithmTypeIndex; }
      set {
        fAlgorithmTypeIndex = value;
      }
    }
    public virtual int MaxSpeedParameterIndex {
      get { return fMaxSpeedParameterIndex; }
      set {
        fMaxSpeedParameterIndex = value;
      }
    }
    public virtual int MaxPositionParameterIndex {
      get { return fMaxPositionParameterIndex; }
      set {
        fMaxPositionParameterIndex = value;
      }
    }
    /// <summary>
    /// The list properties accept null. Equals and writeExternal read Count without a check, so
    /// they throw NullReferenceException on a null list, and readExternal throws on a null list
    /// too.
    /// </summary>
    public List<string> ComDisponibili {
      get { return fComDisponibili; }
      set {
        fComDisponibili = value;
      }
    }
    public virtual int MonitorOffset {
      get { return fMonitorOffset; }
      set {
        fMonitorOffset = value;
      }
    }
    public virtual int MonitorPositionOffset {
      get { return fMonitorPositionOffset; }
      set {
        fMonitorPositionOffset = value;
      }
    }
    public virtual int OutputOffset {
      get { return fOutputOffset; }
      set {
        fOutputOffset = value;
      }
    }
    public virtual int OutputPositionOffset {
      get { return fOutputPositionOffset; }
      set {
        fOutputPositionOffset = value;
      }
    }
    public virtual int ParameterOffset {
      get { return fParameterOffset; }
      set {
        fParameterOffset = value;
      }
    }
    public virtual int MinSpeed {
      get { return fMinSpeed; }
      set {
        fMinSpeed = value;
      }
    }
    public virtual int MaxSpeed {
      get { return fMaxSpeed; }
      set {
        fMaxSpeed = value;
      }
    }
    public virtual int MinPosition {
      get { return fMinPosition; }
      set {
        fMinPosition = value;
      }
    }
    public virtual int MaxPosition {
      get { return fMaxPosition; }
      set {
        fMaxPosition = value;
      }
    }
    public List<TOGraphInfo> Graphs {
      get { return fGraphs; }
      set {
        fGraphs = value;
      }
    }
    public List<TOGraphInfo> GraphsPosition {
      get { return fGraphsPosition; }
      set {
        fGraphsPosition = value;
      }
    }
    public List<TOParameter> Parameters {
      get { return fParameters; }
      set {
        fParameters = value;
      }
    }
    public List<TOMonitorValue> MonitorValues {
      get { return fMonitorValues; }
      set {
        fMonitorValues = value;
      }
    }
    public List<TOMonitorValue> MonitorPositionsValues {
      get { return fMonitorPositionsValues; }
      set {
        fMonitorPositionsValues = value;
      }
    }
    public List<TOLabelAndValue> BoardStatusInfo {
      get { return fBoardStatusInfo; }
      set {
        fBoardStatusInfo = value;
      }
    }
    public virtual int BoardStatusLedProperty {
      get { return fBoardStatusLedProperty; }
      set {
        fBoardStatusLedProperty = value;
      }
    }
    public List<TOLedInfo> BoardStatusLed {
      get { return fBoardStatusLed; }
      set {
        fBoardStatusLed = value;
      }
    }
    public List<string> AlgorithmDesk {
      get { return fAlgorithmDesk; }
      set {
        fAlgorithmDesk = value;
      }
    }
    public virtual void Clear() {
      fTitle1 = "";
      fTitle2 = "";
      fComPort = "";
      fBaudRate = 9600;
      fReadDelay = 250;
      fTentativiMassimi = 3;
      fAlgorithmTypeIndex = 10;
      fMaxSpeedParameterIndex = 3;
      fMaxPositionParameterIndex = 19;
      // Clear installs new lists rather than emptying the old ones. A caller holding a list taken
      // from a property keeps the old contents.
      fComDisponibili = new List<string>();
      fMonitorOffset = 0;
      fMonitorPositionOffset = 0;
      fOutputOffset = 0;
      fOutputPositionOffset = 0;
      fParameterOffset = 0;
      fMinSpeed = 0;
      fMaxSpeed = 0;
      fMinPosition = 0;
      fMaxPosition = 0;
      fGraphs = new List<TOGraphInfo>();
      fGraphsPosition = new List<TOGraphInfo>();
      fParameters = new List<TOParameter>();
      fMonitorValues = new List<TOMonitorValue>();
      fMonitorPositionsValues = new List<TOMonitorValue>();
      fBoardStatusInfo = new List<TOLabelAndValue>();
      fBoardStatusLedProperty = 0;
      fBoardStatusLed = new List<TOLedInfo>();
      fAlgorithmDesk = new List<string>();
    }

    /// <summary>
    /// Deep copy by serialisation. The cast throws InvalidCastException when dest is not a TOSetup.
    /// dest keeps its own list objects, which readExternal empties and refills.
    /// </summary>
    public virtual void Clone(object dest) {
      MemoryStream fMemoryStream = new MemoryStream();
      TMDataOutput fOutput = new TMDataOutput(fMemoryStream);
      writeExternal(fOutput);
      // Rewinds so readExternal reads from the start of what was just written.
      fMemoryStream.Position = 0;
      ((TOSetup)dest).readExternal(new TMDataInput(fMemoryStream));
    }
    /// <summary>
    /// Field-by-field equality in serialisation order. A null string equals only null, and non-null
    /// strings compare by value. Lists must have the same length and equal elements at the same
    /// index, so order matters.
    /// </summary>
    public virtual bool Equals(TOSetup obj) {
      if(obj == null) return false;
      // These three checks make a null title equal only to null before the value comparison runs.
      if(Title1 == null && obj.Title1 != null) return false;
      if(Title1 != null && obj.Title1 == null) return false;
      if(Title1 != null && obj.Title1 != null && Title1 != obj.Title1) return false;
      if(Title2 == null && obj.Title2 != null) return false;
      if(Title2 != null && obj.Title2 == null) return false;
      if(Title2 != null && obj.Title2 != null && Title2 != obj.Title2) return false;
      if(ComPort == null && obj.ComPort != null) return false;
      if(ComPort != null && obj.ComPort == null) return false;
      if(ComPort != null && obj.ComPort != null && ComPort != obj.ComPort) return false;
      if(BaudRate != obj.BaudRate) return false;
      if(ReadDelay != obj.ReadDelay) return false;
      if(TentativiMassimi != obj.TentativiMassimi) return false;
      if(AlgorithmTypeIndex != obj.AlgorithmTypeIndex) return false;
      if(MaxSpeedParameterIndex != obj.MaxSpeedParameterIndex) return false;
      if(MaxPositionParameterIndex != obj.MaxPositionParameterIndex) return false;
      // The counts are checked first so that indexing obj's list inside the loop stays in range.
      if(ComDisponibili.Count != obj.ComDisponibili.Count) return false;
      for(int i = 0; i < ComDisponibili.Count; i++) {
        if(ComDisponibili[i] == null && obj.ComDisponibili[i] != null) return false;
        if(ComDisponibili[i] != null && obj.ComDisponibili[i] == null) return false;
        if (ComDisponibili[i] != null && obj.ComDisponibili[i] != null && ComDisponibili[i] != obj.ComDisponibili[i]) return false;
      }
      if(MonitorOffset != obj.MonitorOffset) return false;
      if(MonitorPositionOffset != obj.MonitorPositionOffset) return false;
      if(OutputOffset != obj.OutputOffset) return false;
      if(OutputPositionOffset != obj.OutputPositionOffset) return false;
      if(ParameterOffset != obj.ParameterOffset) return false;
      if(MinSpeed != obj.MinSpeed) return false;
      if(MaxSpeed != obj.MaxSpeed) return false;
      if(MinPosition != obj.MinPosition) return false;
      if(MaxPosition != obj.MaxPosition) return false;
      if(Graphs.Count != obj.Graphs.Count) return false;
      for(int i = 0; i < Graphs.Count; i++) {
        if(Graphs[i] == null && obj.Graphs[i] != null) return false;
        if(Graphs[i] != null && obj.Graphs[i] == null) return false;
        // Elements are compared through their own Equals. Two null entries count as equal.
        if (Graphs[i] != null && obj.Graphs[i] != null && !Graphs[i].Equals(obj.Graphs[i])) return false;
      }
      if(GraphsPosition.Count != obj.GraphsPosition.Count) return false;
      for(int i = 0; i < GraphsPosition.Count; i++) {
        if(GraphsPosition[i] == null && obj.GraphsPosition[i] != null) return false;
        if(GraphsPosition[i] != null && obj.GraphsPosition[i] == null) return false;
        if (GraphsPosition[i] != null && obj.GraphsPosition[i] != null && !GraphsPosition[i].Equals(obj.GraphsPosition[i])) return false;
      }
      if(Parameters.Count != obj.Parameters.Count) return false;
      for(int i = 0; i < Parameters.Count; i++) {
        if(Parameters[i] == null && obj.Parameters[i] != null) return false;
        if(Parameters[i] != null && obj.Parameters[i] == null) return false;
        if (Parameters[i] != null && obj.Parameters[i] != null && !Parameters[i].Equals(obj.Parameters[i])) return false;
      }
      if(MonitorValues.Count != obj.MonitorValues.Count) return false;
      for(int i = 0; i < MonitorValues.Count; i++) {
        if(MonitorValues[i] == null && obj.MonitorValues[i] != null) return false;
        if(MonitorValues[i] != null && obj.MonitorValues[i] == null) return false;
        if (MonitorValues[i] != null && obj.MonitorValues[i] != null && !MonitorValues[i].Equals(obj.MonitorValues[i])) return false;
      }
      if(MonitorPositionsValues.Count != obj.MonitorPositionsValues.Count) return false;
      for(int i = 0; i < MonitorPositionsValues.Count; i++) {
        if(MonitorPositionsValues[i] == null && obj.MonitorPositionsValues[i] != null) return false;
        if(MonitorPositionsValues[i] != null && obj.MonitorPositionsValues[i] == null) return false;
        if (MonitorPositionsValues[i] != null && obj.MonitorPositionsValues[i] != null && !MonitorPositionsValues[i].Equals(obj.MonitorPositionsValues[i])) return false;
      }
      if(BoardStatusInfo.Count != obj.BoardStatusInfo.Count) return false;
      for(int i = 0; i < BoardStatusInfo.Count; i++) {
        if(BoardStatusInfo[i] == null && obj.BoardStatusInfo[i] != null) return false;
        if(BoardStatusInfo[i] != null && obj.BoardStatusInfo[i] == null) return false;
        if (BoardStatusInfo[i] != null && obj.BoardStatusInfo[i] != null && !BoardStatusInfo[i].Equals(obj.BoardStatusInfo[i])) return false;
      }
      if(BoardStatusLedProperty != obj.BoardStatusLedProperty) return false;
      if(BoardStatusLed.Count != obj.BoardStatusLed.Count) return false;
      for(int i = 0; i < BoardStatusLed.Count; i++) {
        if(BoardStatusLed[i] == null && obj.BoardStatusLed[i] != null) return false;
        if(BoardStatusLed[i] != null && obj.BoardStatusLed[i] == null) return false;
        if (BoardStatusLed[i] != null && obj.BoardStatusLed[i] != null && !BoardStatusLed[i].Equals(obj.BoardStatusLed[i])) return false;
      }
      if(AlgorithmDesk.Count != obj.AlgorithmDesk.Count) return false;
      for(int i = 0; i < AlgorithmDesk.Count; i++) {
        if(AlgorithmDesk[i] == null && obj.AlgorithmDesk[i] != null) return false;
        if(AlgorithmDesk[i] != null && obj.AlgorithmDesk[i] == null) return false;
        if (AlgorithmDesk[i] != null && obj.AlgorithmDesk[i] != null && AlgorithmDesk[i] != obj.AlgorithmDesk[i]) return false;
      }
      return true;
    }

    /// <summary>
    /// Stream layout: three strings, six ints, a string list, nine ints, six object lists, one int,
    /// one object list and a string list. Each list is an int count followed by its elements.
    /// readExternal must follow this order exactly.
    /// </summary>
    public virtual void writeExternal(TMDataOutput output) {
      output.writeString(Title1);
      output.writeString(Title2);
      output.writeString(ComPort);
      output.writeInt(BaudRate);
      output.writeInt(ReadDelay);
      output.writeInt(TentativiMassimi);
      output.writeInt(AlgorithmTypeIndex);
      output.writeInt(MaxSpeedParameterIndex);
      output.writeInt(MaxPositionParameterIndex);
      output.writeInt(ComDisponibili.Count);
      for(int i = 0; i < ComDisponibili.Count; i++) {
        // String entries carry no presence flag, unlike the object lists below. A null entry here
        // is handed to writeString as it is.
        output.writeString(ComDisponibili[i]);
      }
      output.writeInt(MonitorOffset);
      output.writeInt(MonitorPositionOffset);
      output.writeInt(OutputOffset);
      output.writeInt(OutputPositionOffset);
      output.writeInt(ParameterOffset);
      output.writeInt(MinSpeed);
      output.writeInt(MaxSpeed);
      output.writeInt(MinPosition);
      output.writeInt(MaxPosition);
      output.writeInt(Graphs.Count);
      for(int i = 0; i < Graphs.Count; i++) {
        // Each object entry is preceded by a presence flag so null entries keep their index. For
        // example, Graphs [g, null] writes 2, true, g's fields, false.
        if(Graphs[i] != null) {
          output.writeBool(true);
          Graphs[i].writeExternal(output);
        }
        else
          output.writeBool(false);
      }
      output.writeInt(GraphsPosition.Count);
      for(int i = 0; i < GraphsPosition.Count; i++) {
        if(GraphsPosition[i] != null) {
          output.writeBool(true);
          GraphsPosition[i].writeExternal(output);
        }
        else
          output.writeBool(false);
      }
      output.writeInt(Parameters.Count);
      for(int i = 0; i < Parameters.Count; i++) {
        if(Parameters[i] != null) {
          output.writeBool(true);
          Parameters[i].writeExternal(output);
        }
        else
          output.writeBool(false);
      }
      output.writeInt(MonitorValues.Count);
      for(int i = 0; i < MonitorValues.Count; i++) {
        if(MonitorValues[i] != null) {
          output.writeBool(true);
          MonitorValues[i].writeExternal(output);
        }
        else
          output.writeBool(false);
      }
      output.writeInt(MonitorPositionsValues.Count);
      for(int i = 0; i < MonitorPositionsValues.Count; i++) {
        if(MonitorPositionsValues[i] != null) {
          output.writeBool(true);
          MonitorPositionsValues[i].writeExternal(output);
        }
        else
          output.writeBool(false);
      }
      output.writeInt(BoardStatusInfo.Count);
      for(int i = 0; i < BoardStatusInfo.Count; i++) {
        if(BoardStatusInfo[i] != null) {
          output.writeBool(true);
          BoardStatusInfo[i].writeExternal(output);
        }
        else
          output.writeBool(false);
      }
      // This int sits between BoardStatusInfo and BoardStatusLed in the stream. Moving it changes
      // the format for every reader.
      output.writeInt(BoardStatusLedProperty);
      output.writeInt(BoardStatusLed.Count);
      for(int i = 0; i < BoardStatusLed.Count; i++) {
        if(BoardStatusLed[i] != null) {
          output.writeBool(true);
          BoardStatusLed[i].writeExternal(output);
        }
        else
          output.writeBool(false);
      }
      output.writeInt(AlgorithmDesk.Count);
      for(int i = 0; i < AlgorithmDesk.Count; i++) {
        output.writeString(AlgorithmDesk[i]);
      }
    }
    /// <summary>
    /// Overwrites every field from the stream in the order writeExternal uses. The lists are
    /// emptied and refilled in place, so the list objects held by this instance stay the same.
    /// </summary>
    public virtual void readExternal(TMDataInput input) {
      fTitle1 = input.readString();
      fTitle2 = input.readString();
      fComPort = input.readString();
      fBaudRate = input.readInt();
      fReadDelay = input.readInt();
      fTentativiMassimi = input.readInt();
      fAlgorithmTypeIndex = input.readInt();
      fMaxSpeedParameterIndex = input.readInt();
      fMaxPositionParameterIndex = input.readInt();
      // Emptied first so that the read entries replace, rather than extend, what the list held.
      fComDisponibili.Clear();
      // A count of zero or less reads no entries and leaves the list empty.
      int tmpLenComDisponibili = input.readInt();
      for(int i = 0; i < tmpLenComDisponibili; i++) {
        fComDisponibili.Add(input.readString());
      }
      fMonitorOffset = input.readInt();
      fMonitorPositionOffset = input.readInt();
      fOutputOffset = input.readInt();
      fOutputPositionOffset = input.readInt();
      fParameterOffset = input.readInt();
      fMinSpeed = input.readInt();
      fMaxSpeed = input.readInt();
      fMinPosition = input.readInt();
      fMaxPosition = input.readInt();
      fGraphs.Clear();
      int tmpLenGraphs = input.readInt();
      for(int i = 0; i < tmpLenGraphs; i++) {
        // A false flag adds null, keeping entries at the indices they had when written.
        fGraphs.Add(input.readBool() ? new TOGraphInfo(input) : null);
      }
      fGraphsPosition.Clear();
      int tmpLenGraphsPosition = input.readInt();
      for(int i = 0; i < tmpLenGraphsPosition; i++) {
        fGraphsPosition.Add(input.readBool() ? new TOGraphInfo(input) : null);
      }
      fParameters.Clear();
      int tmpLenParameters = input.readInt();
      for(int i = 0; i < tmpLenParameters; i++) {
        fParameters.Add(input.readBool() ? new TOParameter(input) : null);
      }
      fMonitorValues.Clear();
      int tmpLenMonitorValues = input.readInt();
      for(int i = 0; i < tmpLenMonitorValues; i++) {
        fMonitorValues.Add(input.readBool() ? new TOMonitorValue(input) : null);
      }
      fMonitorPositionsValues.Clear();
      int tmpLenMonitorPositionsValues = input.readInt();
      for(int i = 0; i < tmpLenMonitorPositionsValues; i++) {
        fMonitorPositionsValues.Add(input.readBool() ? new TOMonitorValue(input) : null);
      }
      fBoardStatusInfo.Clear();
      int tmpLenBoardStatusInfo = input.readInt();
      for(int i = 0; i < tmpLenBoardStatusInfo; i++) {
        fBoardStatusInfo.Add(input.readBool() ? new TOLabelAndValue(input) : null);
      }
      // Read between BoardStatusInfo and BoardStatusLed to match the writer.
      fBoardStatusLedProperty = input.readInt();
      fBoardStatusLed.Clear();
      int tmpLenBoardStatusLed = input.readInt();
      for(int i = 0; i < tmpLenBoardStatusLed; i++) {
        fBoardStatusLed.Add(input.readBool() ? new TOLedInfo(input) : null);
      }
      fAlgorithmDesk.Clear();
      int tmpLenAlgorithmDesk = input.readInt();
      for(int i = 0; i < tmpLenAlgorithmDesk; i++) {
        fAlgorithmDesk.Add(input.readString());
      }
    }
  }
}
