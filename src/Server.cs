/*
 * Runs a socket command server for a motor-controller board and carries out each command on the
 * serial link held in bc. The constructor lists the .ini files beside the executable and starts a
 * TSkConnectionServer; each incoming message goes to the inherited ElaboraMessaggi, and the Do_
 * overrides below carry out the commands. Do_SelectBoard must run before any board command: it
 * parses the chosen .ini into setup through LeggiSetup and then builds bc through Init. Most
 * handlers forward to bc and copy results into the reply as doubles or Int16 values, depending on
 * bc.FloatingPointVersion. The motor start sequences run on a background thread that gets the
 * message and replies later. The data log is a single StreamWriter in fsDataLog, shared by the
 * create, write, reset and close commands.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TM.Tools;
using TM.Util.TMSocketMessages;
using CmdClass = MotorController.CmdClass;

namespace MotorController
{
    /// <summary>
    /// Overrides the Do_ handlers of CmdMotorControl. Dispose stops the motor and closes the serial
    /// port before it releases the socket server.
    /// </summary>
    public class Server:CmdMotorControl,IDisposable
    {
        /// <summary>
        /// Passed as the last argument when the TSkConnectionServer is built in the constructor.
        /// </summary>
        private const int MCSocketPort = 22760;
        
        private MainForm formMain;
        public BoardComunicator bc;
        private TM_IniFile initFile;
        public TSkConnectionServer skServer;
        /// <summary>
        /// Passed as the first argument to the TSkConnectionServer. It is public and static, so
        /// other code can read it without a Server instance.
        /// </summary>
        public static byte MCIDApplication = 12;
        public static bool ModalitaSoloServer = false;
        /// <summary>
        /// Holds the last background thread started by Do_StartMotorAuto or
        /// Do_StartMotorIdentification. A new start aborts the old thread before it replaces it.
        /// </summary>
        private System.Threading.Thread threadStartMotor;

        /// <summary>
        /// The same TOSetup object is reused for every board selection. LeggiSetup clears its lists
        /// before filling them again, and Do_SelectBoard sends this object back to the client.
        /// </summary>
        public TOSetup setup = new TOSetup();
        /// <summary>
        /// Holds .ini file names without their extension. These are the names offered by
        /// Do_GetBoardList and matched by Do_SelectBoard.
        /// </summary>
        public List<string> nomiFileIni = new List<string>();

        /// <summary>
        /// Null means no data log is open. Do_DataLogWrite ignores data while it is null, and
        /// Do_DataLogResetFile does nothing.
        /// </summary>
        private System.IO.StreamWriter fsDataLog = null;
        /// <summary>
        /// Keeps the path of the current log so Do_DataLogResetFile can delete the file and
        /// recreate it at the same place.
        /// </summary>
        private string fileDataLog = "";

        /// <summary>
        /// Points to the most recently constructed Server.
        /// </summary>
        public static Server instance = null;

        public Server(MainForm formMain)
        {
            try
            {
                // This is assigned first, so instance is set even if creating the socket server
                // below throws.
                Server.instance = this;
                this.formMain = formMain;

                System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                foreach (System.IO.FileInfo file in dirInfo.GetFiles("*.ini"))
                {
                    // Cuts the last four characters, the ".ini" extension, so "board1.ini" is
                    // stored as "board1".
                    this.nomiFileIni.Add(file.Name.Substring(0, file.Name.Length - 4));
                }

                // If this throws, the exception is only logged and skServer stays null. Dispose
                // tolerates that because it swallows any error from skServer.Dispose.
                this.skServer = new TSkConnectionServer(MCIDApplication, 1, 1, 1, MCSocketPort);
                this.skServer.AfterClientDisconnect += new TSkConnectionBase.ConnectionEventHandler(skServer_AfterClientDisconnect);
                this.skServer.OnNewMessage += new TSkConnectionBase.NewMessageHandler(skServer_OnNewMessage);
            }
            catch (Exception ex)
            {
                TM_Log.traceException(ex);
            }
        }
        /// <summary>
        /// When a client goes away while the board is connected, the motor speed is set to 0 before
        /// the serial port is closed. Any error is logged and not passed on.
        /// </summary>
        private void skServer_AfterClientDisconnect(object sender, TSkConnectionBase.ConnectionEventArgs e)
        {
            try
            {
                if (bc != null && bc.ConnessioneStabilita)
                {
                    bc.SetRPM(0);
                    bc.ChiudiPortaSeriale();
                }
            }
            catch (Exception exc)
            {
                TM_Log.traceException(exc);
            }
        }

        /// <summary>
        /// Needs bc, so Init must have run first. It returns at once if a connection already
        /// exists. After a successful open, it writes the port and baud rate that bc actually used
        /// back to the MAIN section of the selected .ini. The next LeggiSetup of that board then
        /// starts from them. Do_IsConnessoToBoard calls this on a background thread.
        /// </summary>
        public void Connetti(string serialPort)
        {
            if (bc.ConnessioneStabilita)
                return;
            if (bc.FindAndOpenCom(serialPort))
            {
                initFile.Write("MAIN", "ComPort", bc.PortaSeriale);
                initFile.Write("MAIN", "BaudRate", bc.BaudRate.ToString());
            }
        }
        /// <summary>
        /// Fills setup from "&lt;nomeFileIni&gt;.ini". Any exception is logged and stops the parse,
        /// which can leave setup partly updated. The reader is kept in initFile so Connetti can
        /// later write to the same file.
        /// </summary>
        private void LeggiSetup(string nomeFileIni)
        {
            try
            {
                initFile = new TM_IniFile(nomeFileIni + ".ini");

                setup.ComPort = initFile.Read("MAIN", "ComPort", "", true);
                // A value that cannot be read falls back to the second argument. For example, a
                // missing or non-numeric BaudRate gives 115200.
                setup.BaudRate = TM_Util.toInt(initFile.Read("MAIN", "BaudRate", "115200", true), 115200);
                setup.ReadDelay = TM_Util.toInt(initFile.Read("MAIN", "ReadDelay", "250", true), 250);
                setup.TentativiMassimi = TM_Util.toInt(initFile.Read("MAIN", "MaxAttempts", "3", true), 3);
                setup.Title1 = initFile.Read("MAIN", "Title1", "Elmerex RL78G14 Demo Kit User Interface", true);
                setup.Title2 = initFile.Read("MAIN", "Title2", "Kit number: YRMCKITRL78G14", true);
                setup.MaxSpeedParameterIndex = TM_Util.toInt(initFile.Read("MAIN", "MaxSpeedParameterIndex", "3",true), 3);
                setup.MaxPositionParameterIndex = TM_Util.toInt(initFile.Read("MAIN", "MaxPositionParameterIndex", "19", true), 19);

                // The port list comes from the serial ports present on the machine, not from the
                // .ini.
                setup.ComDisponibili = new List<string>(System.IO.Ports.SerialPort.GetPortNames());

                setup.MonitorOffset = TM_Util.toInt(initFile.Read("Monitor", "Offset", "65"));
                setup.MonitorPositionOffset = TM_Util.toInt(initFile.Read("Monitor_position", "Offset", "65"));
                setup.OutputOffset = TM_Util.toInt(initFile.Read("Output", "Offset", "66"));
                setup.OutputPositionOffset = TM_Util.toInt(initFile.Read("Output_position", "Offset", "67"));

                setup.ParameterOffset = TM_Util.toInt(initFile.Read("Parameters", "Offset", "0"));

                setup.MinSpeed = TM_Util.toInt(initFile.Read("Interface", "MinSpeed", "-1500"));
                setup.MaxSpeed = TM_Util.toInt(initFile.Read("Interface", "MaxSpeed", "1500"));

                setup.MinPosition = TM_Util.toInt(initFile.Read("Interface_position", "MinPosition", "-3600"));
                setup.MaxPosition = TM_Util.toInt(initFile.Read("Interface_position", "MaxPosition", "3600"));

                // Makes two passes. Pass 0 fills setup.Graphs from the "Interface" section, and
                // pass 1 fills setup.GraphsPosition from "Interface_position".
                for (int indexGrafico = 0; indexGrafico < 2; indexGrafico++)
                {
                    List<TOGraphInfo> grafici = indexGrafico == 0 ? setup.Graphs : setup.GraphsPosition;
                    string sect = indexGrafico == 0 ? "Interface" : "Interface_position";
                    grafici.Clear();
                    // Always adds three graphs per set, even when their keys are absent. Missing
                    // labels and units come out empty, and Min and Max are read from "0".
                    for (int i = 1; i <= 3; i++)
                    {
                        TOGraphInfo g = new TOGraphInfo();
                        g.Label = initFile.Read(sect, string.Format("Graph{0}Label", i), "");
                        g.Min = TM_Util.toInt(initFile.Read(sect, string.Format("Graph{0}Min", i), "0"));
                        g.Max = TM_Util.toInt(initFile.Read(sect, string.Format("Graph{0}Max", i), "0"));
                        g.Unit = initFile.Read(sect, string.Format("Graph{0}Unit", i), "");
                        // Reads at most five lines per graph. It stops at the first empty Data, so
                        // if Graph1Val3Data is missing, Val4 and Val5 are ignored even if present.
                        for (int j = 1; j <= 5; j++)
                        {
                            TOGraphLineInfo l = new TOGraphLineInfo();
                            l.Data = initFile.Read(sect, string.Format("Graph{0}Val{1}Data", i, j), "");
                            if (l.Data == "")
                                break;
                            l.Name = initFile.Read(sect, string.Format("Graph{0}Val{1}Name", i, j), "");
                            // The colour is read as hexadecimal, so "FF0000" becomes 16711680. A
                            // value that fails to parse is logged, and the line is still added
                            // with its Color untouched.
                            try { l.Color = Convert.ToInt32(initFile.Read(sect, string.Format("Graph{0}Val{1}Color", i, j), ""), 16); }
                            catch (Exception exc)
                            {
                                TM_Log.traceException(exc);
                            }
                            g.Lines.Add(l);
                        }
                        grafici.Add(g);
                    }
                }

                setup.Parameters.Clear();
                // Scans Property1 to Property99. The "[[NULL]]" default tells an absent key from
                // an empty value. Gaps are allowed, and par.Index keeps the .ini number, not the
                // list position.
                for (int i = 1; i <= 99; i++)
                {
                    string value = initFile.Read("Parameters", "Property" + i.ToString(), "[[NULL]]");
                    if (value != "[[NULL]]")
                    {
                        TOParameter par = new TOParameter();
                        par.Index = i;
                        // Fields are split on '|' in the order
                        // Name|Unit|Min|Max|CodeName|Description|Type, and missing trailing fields
                        // stay unset. For example, "Speed|rpm|0|3000" sets Name, Unit, Min and Max
                        // only.
                        string[] values = value.Split('|');
                        if (values.Length >= 1)
                            par.Name = values[0].Trim();
                        if (values.Length >= 2)
                            par.Unit = values[1].Trim();
                        if (values.Length >= 3)
                            par.Min = TM_Util.toInt(values[2].Trim());
                        if (values.Length >= 4)
                            par.Max = TM_Util.toInt(values[3].Trim());
                        if (values.Length >= 5)
                            par.CodeName = values[4].Trim();
                        if (values.Length >= 6)
                            par.Description = values[5].Trim();
                        if (values.Length >= 7)
                            par.Type = values[6].Trim();
                        setup.Parameters.Add(par);
                    }
                }

                // Same scan as the parameters, done twice for the "Monitor" and "Monitor_position"
                // sections. The field order differs: Name|Code|Unit|Decimal|Min|Max|Type.
                for (int indexMonitor = 0; indexMonitor < 2; indexMonitor++)
                {
                    List<TOMonitorValue> monitorVals = indexMonitor == 0 ? setup.MonitorValues : setup.MonitorPositionsValues;
                    string sect = indexMonitor == 0 ? "Monitor" : "Monitor_position";
                    monitorVals.Clear();
                    for (int i = 1; i <= 99; i++)
                    {
                        string value = initFile.Read(sect, "Property" + i.ToString(), "[[NULL]]");
                        if (value != "[[NULL]]")
                        {
                            TOMonitorValue monVal = new TOMonitorValue();
                            monVal.Index = i;
                            string[] values = value.Split('|');
                            if (values.Length >= 1)
                                monVal.Name = values[0].Trim();
                            if (values.Length >= 2)
                                monVal.Code = values[1].Trim();
                            if (values.Length >= 3)
                                monVal.Unit = values[2].Trim();
                            if (values.Length >= 4)
                                monVal.Decimal = TM_Util.toInt(values[3].Trim());
                            if (values.Length >= 5)
                                monVal.Min = TM_Util.toInt(values[4].Trim());
                            if (values.Length >= 6)
                                monVal.Max = TM_Util.toInt(values[5].Trim());
                            if (values.Length >= 7)
                                monVal.Type = values[6].Trim();
                            monitorVals.Add(monVal);
                        }
                    }
                }

                setup.BoardStatusInfo.Clear();
                // Label1 to Label19 are read in pairs with Value1 to Value19. An entry is kept
                // only when both keys exist.
                for (int i = 1; i <= 19; i++)
                {
                    string label = initFile.Read("BoardStatus", "Label" + i.ToString(), "[[NULL]]");
                    string value = initFile.Read("BoardStatus", "Value" + i.ToString(), "[[NULL]]");
                    if (label != "[[NULL]]" && value != "[[NULL]]")
                    {
                        TOLabelAndValue item = new TOLabelAndValue();
                        item.Label = label;
                        item.Value = value;
                        setup.BoardStatusInfo.Add(item);
                    }
                }
                // Falls back to 9 when PropertyIndex is absent or not a number.
                setup.BoardStatusLedProperty = TM_Util.toInt(initFile.Read("BoardStatusLed", "PropertyIndex", "9"),9);
                setup.BoardStatusLed.Clear();
                for (int i = 1; i <= 19; i++)
                {
                    // A missing or unreadable bit uses the -1 fallback, and entries with a bit
                    // below zero are skipped below. Only LEDs with a real bit number are listed.
                    int bitLed = TM_Util.toInt(initFile.Read("BoardStatusLed", "Led" + i.ToString() + "Bit", ""),-1);
                    string labelLed = initFile.Read("BoardStatusLed", "Led" + i.ToString() + "Label", "");
                    // Compared case-insensitively after trimming, so only a value of "true" sets
                    // the alarm flag; any other value clears it.
                    bool alarmLed = initFile.Read("BoardStatusLed", "Led" + i.ToString() + "Alarm", "false").ToUpper().Trim()=="TRUE";
                    if (bitLed >= 0)
                    {
                        TOLedInfo led = new TOLedInfo();
                        led.Bit = bitLed;
                        led.Label = labelLed;
                        led.Alarm = alarmLed;
                        setup.BoardStatusLed.Add(led);
                    }
                }

                setup.AlgorithmTypeIndex = TM_Util.toInt(initFile.Read("MAIN", "AlgorithmTypeIndex", "10",true),10);
                setup.AlgorithmDesk.Clear();
                // Collects the non-empty AlgorithmDesk1 to AlgorithmDesk5 values in key order,
                // skipping blanks.
                for (int i = 1; i <= 5; i++)
                {
                    string label = initFile.Read("MAIN", "AlgorithmDesk" + i, "",true).Trim();
                    if (label != "") 
                        setup.AlgorithmDesk.Add(label);
                }
            }
            catch (Exception ex)
            {
                TM_Log.traceException(ex);
            }
        }
        /// <summary>
        /// Replaces bc with a new BoardComunicator set from setup, so it must follow LeggiSetup.
        /// ReadDelay, the titles and the UI lists are not copied to it.
        /// </summary>
        private void Init()
        {
            bc = new BoardComunicator();
            bc.PortaSeriale = setup.ComPort;
            bc.BaudRate = setup.BaudRate;
            bc.TentativiMassimi = setup.TentativiMassimi;
            bc.OffsetParametri = setup.ParameterOffset;
            bc.OffsetOutput = setup.OutputOffset;
            bc.OffsetOutputPosition = setup.OutputPositionOffset;
            bc.OffsetMonitor = setup.MonitorOffset;
        }

        //Server
        private void skServer_OnNewMessage(object sender, TSkConnectionBase.NewMessageArgs e)
        {
            // An exception thrown while a message is handled is logged here, so it does not leave
            // the socket event handler.
            try
            {
                ElaboraMessaggi(e.Messaggio);
            }
            catch (System.Exception ex)
            {
                TM_Log.traceException(ex);
            }
        }

        //Cmd (eseguiti nel server)
        public override void Do_GetBoardList(ref CmdClass.MotorControllerGetBoardList_Out ParamOut, TSkMsg msg)
        {
            // Returns the live nomiFileIni list gathered in the constructor, not a copy made here.
            ParamOut.boards = nomiFileIni;
            ParamOut.Responso = true;
        }
        public override void Do_SelectBoard(CmdClass.MotorControllerSelectBoard_In ParamIn, ref CmdClass.MotorControllerSelectBoard_Out ParamOut, TSkMsg msg)
        {
            // The match ignores case. The name as stored in the list is the one used to open the
            // file. An unknown name returns Responso false and leaves setup and bc unchanged.
            string nomeFileIni = nomiFileIni.Find(n => string.Equals(n, ParamIn.FileSetup, StringComparison.OrdinalIgnoreCase));
            if (nomeFileIni == null)
            {
                ParamOut.Responso = false;
                return;
            }
            // A failing Init is only logged, so the client still gets Responso true and the
            // freshly read setup.
            LeggiSetup(nomeFileIni);
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                TM_Log.traceException(ex);
            }
            ParamOut.Setup = setup;
            ParamOut.Responso = true;
        }
        public override void Do_LeggiParametri(CmdClass.MotorControllerLeggiParametri_In ParamIn, ref CmdClass.MotorControllerLeggiParametri_Out ParamOut, TSkMsg msg)
        {
            // Each buffered value goes into the double list or the Int16 list, depending on
            // FloatingPointVersion. The other list stays empty.
            ParamOut.Responso = bc.LetturaParametri();
            if (ParamOut.Responso)
            {
                for (int i = 0; i < bc.bufferParametri.Length; i++)
                {
                    if (bc.FloatingPointVersion)
                        ParamOut.ParametriFloat.Add(Convert.ToDouble(bc.bufferParametri[i]));
                    else
                        ParamOut.Parametri.Add((Int16)bc.bufferParametri[i]);
                }
            }
            // Minimums and maximums are requested whenever asked for, even if reading the
            // parameters above failed. Their outcome does not change Responso.
            if (ParamIn.LeggiMinimiMassimi)
            {
                if (bc.LetturaMinimi())
                {
                    for (int i = 0; i < bc.bufferParametriMin.Length; i++)
                    {
                        if (bc.FloatingPointVersion)
                            ParamOut.MinimiFloat.Add(Convert.ToDouble(bc.bufferParametriMin[i]));
                        else
                            ParamOut.Minimi.Add((Int16)bc.bufferParametriMin[i]);
                    }
                }
                if (bc.LetturaMassimi())
                {
                    for (int i = 0; i < bc.bufferParametriMax.Length; i++)
                    {
                        if (bc.FloatingPointVersion)
                            ParamOut.MassimiFloat.Add(Convert.ToDouble(bc.bufferParametriMax[i]));
                        else
                            ParamOut.Massimi.Add((Int16)bc.bufferParametriMax[i]);
                    }
                }
            }
        }
        public override void Do_LeggiVariabili(ref CmdClass.MotorControllerLeggiVariabili_Out ParamOut, TSkMsg msg)
        {
            ParamOut.Responso = bc.LetturaVariabili();
            if (ParamOut.Responso)
            {
                for (int i = 0; i < bc.bufferVariabili.Length; i++)
                {
                    if (bc.FloatingPointVersion)
                        ParamOut.VariabiliFloat.Add(  Convert.ToDouble(bc.bufferVariabili[i]));
                    else
                        ParamOut.Variabili.Add((Int16)bc.bufferVariabili[i]);
                }
            }
        }

        public override void Do_LeggiParametroCustom(CmdClass.MotorControllerLeggiParametroCustom_In ParamIn, ref CmdClass.MotorControllerLeggiParametroCustom_Out ParamOut, TSkMsg msg)
        {
            object val;
            // The value is converted to the matching type whatever the returned result.
            ParamOut.Responso = bc.LeggiParametroCustom(ParamIn.indirizzo, out val);
            if (bc.FloatingPointVersion)
                ParamOut.valoreFloat = Convert.ToDouble(val);
            else
                ParamOut.valore = (Int16)val;
        }
        public override void Do_ScriviParametroCustom(CmdClass.MotorControllerScriviParametroCustom_In ParamIn, ref TM.Util.TMSocketMessages.CmdParamOut ParamOut, TSkMsg msg)
        {
            // Passes the float or the integer field of the request to bc, depending on
            // FloatingPointVersion.
            ParamOut.Responso = bc.ScriviParametroCustom(ParamIn.indirizzo, bc.FloatingPointVersion?ParamIn.valoreFloat:ParamIn.valore);
        }

        public override void Do_SetRPM(CmdClass.MotorControllerSetRPM_In ParamIn, ref TM.Util.TMSocketMessages.CmdParamOut ParamOut, TSkMsg msg)
        {
            ParamOut.Responso = bc.SetRPM(bc.FloatingPointVersion ? ParamIn.velocitaFloat : ParamIn.velocita);
        }
        public override void Do_SetPosition(CmdClass.MotorControllerSetPosition_In ParamIn, ref TM.Util.TMSocketMessages.CmdParamOut ParamOut, TSkMsg msg)
        {
            ParamOut.Responso = bc.SetPosition(bc.FloatingPointVersion ? ParamIn.PosizioneFloat : ParamIn.Posizione);
        }
        public override void Do_StartDemo(ref TM.Util.TMSocketMessages.CmdParamOut ParamOut, TSkMsg msg)
        {
            ParamOut.Responso = bc.StartDemo();
        }
        public override void Do_ChangeTuning(CmdClass.MotorControllerChangeTuning_In ParamIn, ref CmdClass.MotorControllerChangeTuning_Out ParamOut, TSkMsg msg)
        {
            object[] outputs;
            ParamOut.Responso = bc.ChangeTuning(
                bc.FloatingPointVersion ? ParamIn.kpFloat : ParamIn.kp,
                bc.FloatingPointVersion ? ParamIn.kiFloat : ParamIn.ki,
                bc.FloatingPointVersion ? ParamIn.craFloat : ParamIn.cra,
                out outputs);
            // Only the first two outputs are copied back, as kp and ki. No cra value is returned.
            if (ParamOut.Responso && outputs != null)
            {
                if (bc.FloatingPointVersion)
                {
                    ParamOut.kpFloat = Convert.ToDouble(outputs[0]);
                    ParamOut.kiFloat = Convert.ToDouble(outputs[1]);
                }
                else
                {
                    ParamOut.kp = (Int16)outputs[0];
                    ParamOut.ki = (Int16)outputs[1];
                }
            }
        }
        public override void Do_StartMotor(CmdClass.MotorControllerStartMotor_In ParamIn, ref CmdClass.MotorControllerStartMotor_Out ParamOut, TSkMsg msg)
        {
            object[] outputs;
            ParamOut.Responso =
                bc.StartMotor(
                bc.FloatingPointVersion ? ParamIn.kpFloat : ParamIn.kp,
                bc.FloatingPointVersion ? ParamIn.kiFloat : ParamIn.ki,
                bc.FloatingPointVersion ? ParamIn.craFloat : ParamIn.cra,
                 out outputs);
            if (ParamOut.Responso && outputs != null)
            {
                // Copies every output the board returned, in order.
                for (int i = 0; i < outputs.Length; i++)
                {
                    if (bc.FloatingPointVersion)
                        ParamOut.variabiliFloat.Add(Convert.ToDouble(outputs[i]));
                    else
                        ParamOut.variabili.Add((Int16)outputs[i]);
                }
            }
        }
        public override void Do_StartMotorAuto(ref CmdClass.MotorControllerStartMotorAuto_Out ParamOut, TSkMsg msg)
        {
            // If no start is running, a new thread runs the sequence and receives msg, and this
            // method sends no reply of its own. Otherwise the reply is built and sent here with an
            // error.
            if (!bc.motorOnStart)
            {
                if (threadStartMotor != null)
                {
                    threadStartMotor.Abort();
                    threadStartMotor = null;
                }

                threadStartMotor = new System.Threading.Thread(delegate()
                {
                    bc.StartMotorAuto(msg);
                });
                threadStartMotor.Start();
            }
            else
            {
                // Both the message response and ParamOut are marked failed. ParamOut is attached
                // as "Ret" before the reply is sent.
                msg.Response.Responso = ParamOut.Responso = false;
                msg.Response.Errore = "Start motor already running";
                msg.Response.addParam("Ret").setClass(ParamOut);
                msg.SendResponse();
            }
        }
        public override void Do_StartMotorIdentification(ref CmdClass.MotorControllerStartMotorIdentification_Out ParamOut, TSkMsg msg)
        {
            // Same thread handling as Do_StartMotorAuto, but the thread runs the identification
            // sequence.
            if (!bc.motorOnStart)
            {
                if (threadStartMotor != null)
                {
                    threadStartMotor.Abort();
                    threadStartMotor = null;
                }

                threadStartMotor = new System.Threading.Thread(delegate()
                {
                    bc.StartMotorIdentification(msg);
                });
                threadStartMotor.Start();
            }
            else
            {
                msg.Response.Responso = ParamOut.Responso = false;
                msg.Response.Errore = "Start motor already running";
                msg.Response.addParam("Ret").setClass(ParamOut);
                msg.SendResponse();
            }
        }
        public override void Do_SetMotorIdentification(CmdClass.MotorControllerSetMotorIdentification_In ParamIn, ref CmdClass.MotorControllerSetMotorIdentification_Out ParamOut, TSkMsg msg)
        {
            object[] outputs;
            ParamOut.Responso = bc.SetMotorIdentification(
                bc.FloatingPointVersion ? ParamIn.rsFloat : ParamIn.rs,
                bc.FloatingPointVersion ? ParamIn.lsFloat : ParamIn.ls,
                bc.FloatingPointVersion ? ParamIn.flFloat : ParamIn.fl, 
                out outputs);
            // All three outputs map back in order: rs, ls, fl.
            if (ParamOut.Responso && outputs != null)
            {
                if (bc.FloatingPointVersion)
                {
                    ParamOut.rsFloat = Convert.ToDouble(outputs[0]);
                    ParamOut.lsFloat = Convert.ToDouble(outputs[1]);
                    ParamOut.flFloat = Convert.ToDouble(outputs[2]);
                }
                else
                {
                    ParamOut.rs = (Int16)outputs[0];
                    ParamOut.ls = (Int16)outputs[1];
                    ParamOut.fl = (Int16)outputs[2];
                }
            }
        }
        public override void Do_StopMotor(ref TM.Util.TMSocketMessages.CmdParamOut ParamOut, TSkMsg msg)
        {
            // Only sets the stop flag on bc and leaves Responso as it is.
            bc.stopStartMotor = true;
        }
        public override void Do_SetSel(CmdClass.MotorControllerSetSel_In ParamIn, ref TM.Util.TMSocketMessages.CmdParamOut ParamOut, TSkMsg msg)
        {
            ParamOut.Responso = bc.SetSel(ParamIn.sel);
        }
        public override void Do_ReadOscilloscope(ref CmdClass.MotorControllerReadOscilloscope_Out ParamOut, TSkMsg msg)
        {
            object[] outputs;
            ParamOut.Responso = bc.ReadOscilloscope(out outputs);
            if (ParamOut.Responso && outputs != null)
            {
                for (int i = 0; i < outputs.Length; i++)
                {
                    // Always returns integers, even on floating-point boards. Each value goes
                    // through Int32 and is then narrowed to Int16, which wraps in the default
                    // unchecked context, so 40000 becomes -25536.
                    ParamOut.variabili.Add((Int16)Convert.ToInt32(outputs[i]));
                }
            }
        }
        public override void Do_SetState(CmdClass.MotorControllerSetState_In ParamIn, ref TM.Util.TMSocketMessages.CmdParamOut ParamOut, TSkMsg msg)
        {
            ParamOut.Responso = bc.SetState(ParamIn.Stato);
        }
        public override void Do_IsConnessoToBoard(CmdClass.MotorControllerIsConnessoToBoard_In ParamIn, ref CmdClass.MotorControllerIsConnessoToBoard_Out ParamOut, TSkMsg msg)
        {
            // With Retry set and no connection open or under way, Connetti runs on a new thread
            // and the reply reports "in progress" at once. The client polls again to learn the
            // result. If bc is null, only Responso true is sent.
            if (ParamIn.Retry == true && bc != null && !bc.ConnessioneStabilita && !bc.ConnessioneInCorso)
            {
                System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(delegate()
                {
                    Connetti(ParamIn.SerialPort);
                }));
                thread.Start();
                ParamOut.ConnessioneInCorso = true;
                ParamOut.ConnessioneFallita = false;
            }
            else if (bc != null)
            {
                ParamOut.VersioneBoard = bc.VersioneBoard;
                ParamOut.Connesso = bc.ConnessioneStabilita;
                ParamOut.ConnessioneInCorso = bc.ConnessioneInCorso;
                ParamOut.ConnessioneFallita = bc.ConnessioneFallita;
            }
            ParamOut.Responso = true;
        }

        public override void Do_SconnettiFromBoard(ref CmdClass.MotorControllerSconnettiFromBoard_Out ParamOut, TSkMsg msg)
        {
            if (bc != null && bc.SerialeAperta)
            {
                // Speed 0 is sent three times with a 100 ms pause after each, so this takes at
                // least 300 ms before the port is closed.
                bc.SetRPM(0);System.Threading.Thread.Sleep(100);
                bc.SetRPM(0);System.Threading.Thread.Sleep(100);
                bc.SetRPM(0);System.Threading.Thread.Sleep(100);
                bc.ChiudiPortaSeriale();
            }
            ParamOut.Responso = true;
        }

        public override void Do_ScriviParametri(CmdClass.MotorControllerScriviParametri_In ParamIn, ref CmdClass.MotorControllerScriviParametri_Out ParamOut, TSkMsg msg)
        {
            // The array is sized from whichever input list matches the board mode, and each entry
            // is boxed into it.
            object[] parametri = new object[bc.FloatingPointVersion?ParamIn.parametriFloat.Count:ParamIn.parametri.Count];
            for (int i = 0; i < parametri.Length; i++)
            {
                parametri[i] = bc.FloatingPointVersion ? (object)ParamIn.parametriFloat[i] : (object)ParamIn.parametri[i];
            }
            if (bc.ScritturaParametri(parametri))
            {
                // Waits one second after a successful write, then reads the parameters back.
                // Responso and the returned values come from that read-back. If the write fails,
                // Responso is not set here.
                System.Threading.Thread.Sleep(1000);
                ParamOut.Responso = bc.LetturaParametri();
                if (ParamOut.Responso)
                {
                    for (int i = 0; i < bc.bufferParametri.Length; i++)
                    {
                        if (bc.FloatingPointVersion)
                            ParamOut.parametriFloat.Add(Convert.ToDouble(bc.bufferParametri[i]));
                        else
                            ParamOut.parametri.Add((Int16)bc.bufferParametri[i]);
                    }
                }
            }
        }

        public override void Do_LoadParameters(ref TM.Util.TMSocketMessages.CmdParamOut ParamOut, TSkMsg msg)
        {
            // The form does the file work and receives msg, so it is the form that answers the
            // client.
            formMain.LoadParametersFromFile(msg);
        }
        public override void Do_SaveParameters(CmdClass.MotorControllerSaveParameters_In ParamIn, ref TM.Util.TMSocketMessages.CmdParamOut ParamOut, TSkMsg msg)
        {
            formMain.CreateFileToSaveParameters(msg, ParamIn);
        }

        public override void Do_DataLogCreateFile(ref TM.Util.TMSocketMessages.CmdParamOut ParamOut, TSkMsg msg)
        {
            // The form creates the file and receives msg; CreaFileDataLog is public and opens the
            // writer.
            formMain.CreateFileToSaveData(msg);
        }
        public override void Do_DataLogCloseFile(ref TM.Util.TMSocketMessages.CmdParamOut ParamOut, TSkMsg msg)
        {
            CloseFileDataLog();
        }
        public override void Do_DataLogWrite(CmdClass.MotorControllerDataLogWrite_In ParamIn, ref TM.Util.TMSocketMessages.CmdParamOut ParamOut, TSkMsg msg)
        {
            if (fsDataLog != null)
            {
                // Flushes after each write, so the file holds every chunk received so far.
                fsDataLog.Write(ParamIn.dataToWrite);
                fsDataLog.Flush();
            }
        }
        public override void Do_DataLogResetFile(ref TM.Util.TMSocketMessages.CmdParamOut ParamOut, TSkMsg msg)
        {
            try
            {
                // Works only while a log is open. It closes the file, deletes it and opens an
                // empty file at the same path.
                if (fsDataLog != null)
                {
                    CloseFileDataLog();
                    System.IO.File.Delete(fileDataLog);
                    CreaFileDataLog(fileDataLog);
                }
            }
            catch (Exception ex)
            {
                TM_Log.traceException(ex);
            }
        }

        public void CreaFileDataLog(string filename)
        {
            // The path is stored before any open log is closed. The new StreamWriter overwrites an
            // existing file at that path.
            this.fileDataLog = filename;
            CloseFileDataLog();
            fsDataLog = new System.IO.StreamWriter(filename);
        }
        public void CloseFileDataLog()
        {
            if (fsDataLog != null)
            {
                fsDataLog.Flush();
                fsDataLog.Close();
                fsDataLog.Dispose();
                // Setting the field to null marks the log as closed, so later calls do nothing.
                fsDataLog = null;
            }
        }

        public void Dispose()
        {
            // Stops the motor the same way as Do_SconnettiFromBoard before closing the port.
            if (bc != null && bc.SerialeAperta)
            {
                bc.SetRPM(0);System.Threading.Thread.Sleep(100);
                bc.SetRPM(0);System.Threading.Thread.Sleep(100);
                bc.SetRPM(0);System.Threading.Thread.Sleep(100);
                bc.ChiudiPortaSeriale();
            }
            try
            {
                // Any error here is swallowed, including the null skServer left when the
                // constructor failed.
                skServer.Dispose();
            }
            catch
            {
            }
        }
    }
}
