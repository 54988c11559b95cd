/*
 * Runs the main window that hosts a Flash user interface and acts on its requests. On load it
 * writes the embedded interface movie to a file beside the executable, points a Flash control
 * created at runtime at that file, and creates a Server bound to this form; a timer later deletes
 * the file. Calls from the movie arrive as XML and drive quitting, minimizing, maximizing, window
 * dragging and player updates. Requests carrying a TSkMsg open file dialogs on the form's thread
 * through BeginInvoke and answer through CmdMotorControl or the message's response. Static helpers
 * check the installed Flash version, register a bundled OCX and restart the process.
 */
using System;
using System.IO;
using System.Resources;
using System.Threading;
using System.Xml;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TM.Util.TMSocketMessages;
using TM.Tools;

namespace MotorController
{
	public class MainForm: Form
	{
		/// <summary>
		/// Thresholds for the value the Flash control reports. GetFlashVersion picks the highest
		/// one not above that value, and CheckFlashVersion compares members numerically, so
		/// declaration order must keep ascending values.
		/// </summary>
		enum FlashVersion
		{
			NoFlash = 0x0000,
			Flash4OrLess = 0x0001,
            Flash5 = 0x0005002A,
			Flash6 = 0x00060000,
			Flash7 = 0x00070000,
			Flash8 = 0x00080000,
			Flash9 = 0x00090000,
            Flash10 = 0x000A0000,
            Flash103 = 0x000A0003
		}

		/// <summary>
		/// Path of the movie file written on load; it stays empty in server-only mode, where no
		/// movie is loaded.
		/// </summary>
		string nomeFileSwf = "";
		Server server;
		public AxShockwaveFlashObjects.AxShockwaveFlash axShockwaveFlash1;

		RightButtonMessageFilter rightButtonMessageFilter;
		/// <summary>
		/// Temporary copy of the Interface resource that the Flash control plays from;
		/// timerDeleteTempFiles_Tick deletes it.
		/// </summary>
		System.IO.FileInfo fileInterface;

		/// <summary>
		/// Cursor and window positions captured when a drag starts; timerMoveWindows_Tick offsets
		/// the window by how far the cursor has moved since then.
		/// </summary>
		int xMouseStart = 0, yMouseStart = 0;
		int xWinStart = 0, yWinStart = 0;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer timerDeleteTempFiles;
		private System.Windows.Forms.Timer timerMoveWindows;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.SaveFileDialog saveParametersFileCSVDialog;
		private System.Windows.Forms.OpenFileDialog openParametersDialog;
		private System.Windows.Forms.SaveFileDialog saveParametersFileHDialog;


		public MainForm()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.timerDeleteTempFiles = new System.Windows.Forms.Timer(this.components);
			this.timerMoveWindows = new System.Windows.Forms.Timer(this.components);
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.saveParametersFileCSVDialog = new System.Windows.Forms.SaveFileDialog();
			this.openParametersDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveParametersFileHDialog = new System.Windows.Forms.SaveFileDialog();
			this.SuspendLayout();
			// 
			// timerDeleteTempFiles
			// 
			this.timerDeleteTempFiles.Enabled = true;
			this.timerDeleteTempFiles.Interval = 1000;
			this.timerDeleteTempFiles.Tick += new System.EventHandler(this.timerDeleteTempFiles_Tick);
			// 
			// timerMoveWindows
			// 
			this.timerMoveWindows.Tick += new System.EventHandler(this.timerMoveWindows_Tick);
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = "csv";
			this.saveFileDialog.FileName = "mcdata.csv";
			this.saveFileDialog.Filter = "File CSV|*.csv";
			this.saveFileDialog.Title = "Save data to file";
			// 
			// saveParametersFileCSVDialog
			// 
			this.saveParametersFileCSVDialog.DefaultExt = "csv";
			this.saveParametersFileCSVDialog.FileName = "mcparameters.csv";
			this.saveParametersFileCSVDialog.Filter = "File CSV|*.csv";
			this.saveParametersFileCSVDialog.Title = "Save parameters to file";
			// 
			// openParametersDialog
			// 
			this.openParametersDialog.DefaultExt = "csv";
			this.openParametersDialog.FileName = "mcparameters.csv";
			this.openParametersDialog.Filter = "File CSV|*.csv";
			this.openParametersDialog.Title = "Load parameters from file";
			// 
			// saveParametersFileHDialog
			// 
			this.saveParametersFileHDialog.DefaultExt = "csv";
			this.saveParametersFileHDialog.FileName = "defpar.h";
			this.saveParametersFileHDialog.Filter = "File h|*.h";
			this.saveParametersFileHDialog.Title = "Save parameters to file";
			// 
			// MainForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.ClientSize = new System.Drawing.Size(1276, 770);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "MainForm";
			this.Text = "Motor Control Demonstrator";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.ResumeLayout(false);

		}
		#endregion

		private void MainForm_Load( object sender, EventArgs e )
		{
			// The Flash control is built here rather than in InitializeComponent. Setting Parent
			// adds it to the form, and reading Handle for the message filter requires the
			// control's window to exist.
			axShockwaveFlash1 = new AxShockwaveFlashObjects.AxShockwaveFlash();

			axShockwaveFlash1.Parent = this;

			rightButtonMessageFilter = new RightButtonMessageFilter( axShockwaveFlash1.Handle );
			Application.AddMessageFilter( rightButtonMessageFilter );

			this.Click += new EventHandler(MainForm_Click);


			// Sizes the window so the client area is 1282 by 732. The border size is the outer
			// size minus the client size, so a 16-pixel width difference gives Width 1298.
			this.Width = 1282 + (this.Width - this.ClientSize.Width );
			this.Height = 732 + (this.Height - this.ClientSize.Height );
			// Centers the window in the primary screen's working area, adding the area's origin so
			// a taskbar on the left or top is allowed for.
			this.Left = (Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2 + Screen.PrimaryScreen.WorkingArea.Left;
			this.Top = (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2 + Screen.PrimaryScreen.WorkingArea.Top;

			if( !Server.ModalitaSoloServer  )
			{
				{
					fileInterface = new System.IO.FileInfo( System.AppDomain.CurrentDomain.BaseDirectory + "_0x1" ); // per evitare lo split in c:\users
					// FileMode.CreateNew throws if the file already exists, so any leftover copy
					// is deleted first.
					if( fileInterface.Exists ) { fileInterface.Delete(); }
					FileStream fs = new FileStream( fileInterface.FullName, FileMode.CreateNew );
                    fs.Write(Properties.Resources.Interface, 0, Properties.Resources.Interface.Length);

                    fs.Close();
					nomeFileSwf = fileInterface.FullName;
				}

				if( nomeFileSwf != "" )
				{
                    // With EmbedMovie false the movie is taken from the file path. The 1-pixel
                    // inset matches MainForm_Resize.
                    axShockwaveFlash1.EmbedMovie = false;
					axShockwaveFlash1.Movie = fileInterface.FullName;
					axShockwaveFlash1.Left = 1;
					axShockwaveFlash1.Top = 1;
					axShockwaveFlash1.Width = this.ClientSize.Width - 2;
					axShockwaveFlash1.Height = this.ClientSize.Height - 2;
					axShockwaveFlash1.FlashCall += new AxShockwaveFlashObjects._IShockwaveFlashEvents_FlashCallEventHandler(axShockwaveFlash1_FlashCall);
				}

			}
			// The Server is created after the Flash control and its handler are set up, and it is
			// created in server-only mode as well.
			server = new Server( this );
		}

		private void MainForm_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The root element's name attribute selects the action. Malformed XML or a missing
		/// attribute throws, and the exception is only written to the console.
		/// </summary>
		private void axShockwaveFlash1_FlashCall(object sender, AxShockwaveFlashObjects._IShockwaveFlashEvents_FlashCallEvent e)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml( e.request );
				string funzione = doc.DocumentElement.Attributes["name"].Value;
                XmlNodeList Children = doc.GetElementsByTagName("arguments");
                switch (funzione)
				{
					case "GetProcessMemory":
						{
							// The reply is wrapped in a string element, e.g.
							// <string>123456</string>, and passed back through SetReturnValue as
							// the result of the call.
							XmlDocument docReturn = new XmlDocument();
							docReturn.AppendChild( docReturn.CreateElement("string") );
                            docReturn.DocumentElement.InnerText = System.Diagnostics.Process.GetCurrentProcess().PagedMemorySize64.ToString();
							axShockwaveFlash1.SetReturnValue( docReturn.OuterXml );
						}
						break;
					case "quit":
                        Application.Exit();
                        break;
                    case "minimize":
                        this.WindowState = FormWindowState.Minimized;
                        break;
                    case "maximize":
                        if (this.WindowState != FormWindowState.Maximized)
                            this.WindowState = FormWindowState.Maximized;
                        else
                            this.WindowState = FormWindowState.Normal;
                        break;
                    case "startWinMove":
                        // Dragging applies only to a normal window. BeginInvoke defers the drag
                        // start until after this Flash call has returned.
                        if (this.WindowState == FormWindowState.Normal)
                        {
                            this.BeginInvoke(new DelegateNoParam(startWinMove));
                        }
                        break;
					case "updateFlashOcx":
						// Deferred with BeginInvoke so the update runs after this Flash call has
						// returned.
						this.BeginInvoke( new UpdateFlashOcx(updateFlashOcx) );
						break;
					default:
                        break;
                }
			}
			catch (Exception Ex)
			{
                System.Console.WriteLine( "Exception: " + Ex.Message );
			}
		}

		/// <summary>
		/// Registers the bundled OCX, restarts with /FLASHUPDATED and exits. If this process was
		/// itself started with an argument containing FLASHUPDATED in any case, an update was
		/// already tried, so it logs a failure and stops instead of restarting again.
		/// </summary>
		private void updateFlashOcx()
		{
			try
			{
				for (int i = 1; i < Environment.GetCommandLineArgs().Length; i++)
				{
					if (Environment.GetCommandLineArgs()[i].ToUpper().Contains("FLASHUPDATED"))
					{
                        TM_Log.Log("Update FlashPlayer failed");
						return;
					}
				}
				TM_Log.Log("Update FlashPlayer");
				bool Restart;
				bool Quit;
				// Registration is forced here, so the Restart and Quit results are ignored.
				CheckFlashVersion( true, out Restart, out Quit );
				RestartApplication( "/FLASHUPDATED" );
				Application.Exit();
			}
			catch (Exception Ex)
			{
				System.Console.WriteLine("Exception: " + Ex.Message);
			}
		}

		public delegate void DelegateNoParam();
		public delegate void UpdateFlashOcx();
		public delegate void DelegateWithObject(object o);
		public delegate void DelegateWith2Object( object a, object b );
		/// <summary>
		/// BeginInvoke runs the dialog on the form's thread and returns immediately; the loaded
		/// values go back to the message's sender.
		/// </summary>
		internal void LoadParametersFromFile(TM.Util.TMSocketMessages.TSkMsg msg )
		{
			this.BeginInvoke( new DelegateWithObject(_loadParametersFromFile), new object[] {msg} );
		}

		private void _loadParametersFromFile( object o )
		{
            TM.Util.TMSocketMessages.TSkMsg msg = o as TM.Util.TMSocketMessages.TSkMsg;
            try
			{
                CmdClass.MotorControllerSendParametersLoaded_In paramOut = new CmdClass.MotorControllerSendParametersLoaded_In();
				// If the dialog is cancelled or the file no longer exists, nothing is sent back to
				// the requester.
				if( openParametersDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK )
				{
					System.IO.FileInfo file = new System.IO.FileInfo(openParametersDialog.FileName);
					if (file.Exists)
					{
						using (System.IO.StreamReader sr = new System.IO.StreamReader(openParametersDialog.FileName))
						{
							// Each line holds one value, the layout createFileCSV_ToSaveParameter
							// writes. An empty or non-numeric line throws, and the requester then
							// receives a null result.
							while (sr.EndOfStream == false)
							{
                                if (Server.instance.bc.FloatingPointVersion)
                                    paramOut.parametriFloat.Add(Convert.ToDouble(sr.ReadLine()));
                                else
                                    paramOut.parametri.Add(Convert.ToInt32(sr.ReadLine()));
							}
						}
                        CmdMotorControl.SendParametersLoaded(paramOut, msg.Mittente.TipoNodo, msg.Mittente.IDNodo, null, server.skServer);
                    }
                }
            }
			catch (Exception Ex)
			{
                CmdMotorControl.SendParametersLoaded(null, msg.Mittente.TipoNodo, msg.Mittente.IDNodo, null, server.skServer);
                TM_Log.traceException(Ex);
            }
		}

		internal void CreateFileToSaveData( TM.Util.TMSocketMessages.TSkMsg msg )
		{
			this.BeginInvoke(new DelegateWithObject(_createFileToSaveData), new object[] {msg} );
		}
		/// <summary>
		/// Asks for a CSV path, removes any existing file there and has the server create its data
		/// log at that path. The response is always sent: Responso is true on success, false on an
		/// exception, and left unset when the dialog is cancelled.
		/// </summary>
		private void _createFileToSaveData( object o )
		{
			TM.Util.TMSocketMessages.TSkMsg msg = o as TM.Util.TMSocketMessages.TSkMsg;
			try
			{
				if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					FileInfo fileCSV = new FileInfo(saveFileDialog.FileName);
					if (fileCSV.Exists)
					{
						fileCSV.Delete();
					}
					server.CreaFileDataLog(saveFileDialog.FileName);
					msg.Response.Responso = true;
				}
			}
			catch (Exception e)
			{
                TM_Log.traceException(e);
                msg.Response.Responso = false;
			}
			msg.SendResponse();
		}

		internal void CreateFileToSaveParameters(TM.Util.TMSocketMessages.TSkMsg msg, MotorController.CmdClass.MotorControllerSaveParameters_In ParamIn )
		{
			this.BeginInvoke( new DelegateWith2Object(_createFileToSaveParameters), new object[] { msg, ParamIn });
		}

		/// <summary>
		/// Writes a header file when formato is exactly .h and CSV otherwise, then reports the
		/// values back cast to int. This report is sent even when the file dialog was cancelled;
		/// any exception sends null instead.
		/// </summary>
		private void _createFileToSaveParameters(object a, object b)
		{
			TM.Util.TMSocketMessages.TSkMsg msg =  a as TM.Util.TMSocketMessages.TSkMsg;
			MotorController.CmdClass.MotorControllerSaveParameters_In ParamIn = b as MotorController.CmdClass.MotorControllerSaveParameters_In;
			try
			{
                if (ParamIn.formato == ".h")
                {
                    createFileH_ToSaveParameter(ParamIn);
                }
                else
                {
                    createFileCSV_ToSaveParameter(ParamIn);
                }
                CmdClass.MotorControllerSendParametersSaved_In paramOut = new CmdClass.MotorControllerSendParametersSaved_In();
                paramOut.parametri = new List<int>();
                foreach (TOParameter p in ParamIn.parametri)
                {
                    paramOut.parametri.Add((int)p.Value);
                }
                CmdMotorControl.SendParametersSaved(paramOut, msg.Mittente.TipoNodo, msg.Mittente.IDNodo, null, server.skServer);
            }
			catch (Exception Ex)
			{
                CmdMotorControl.SendParametersSaved(null, msg.Mittente.TipoNodo, msg.Mittente.IDNodo, null, server.skServer);
                TM_Log.traceException(Ex);
			}
		}

        /// <summary>
        /// Fills the defpar resource template by replacing its //#PARAMS# marker with one #define
        /// for each parameter whose CodeName is not blank. If the marker is absent, the template is
        /// written unchanged.
        /// </summary>
        private void createFileH_ToSaveParameter(CmdClass.MotorControllerSaveParameters_In paramIn)
        {
            string fileTemplate = Properties.Resources.defpar;
            if (saveParametersFileHDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FileInfo fileH = new FileInfo(saveParametersFileHDialog.FileName);
                if (fileH.Exists)
                {
                    fileH.Delete();
                }
                using (System.IO.StreamWriter sw = new StreamWriter(saveParametersFileHDialog.FileName))
                {
                    string line = "";
                    for (int i = 0; i < paramIn.parametri.Count; i++)
                    {
                        if (paramIn.parametri[i].CodeName.Trim().Length != 0)
                        {
                            // Example: CodeName KP with Value 1500 gives KP padded to 16
                            // characters, three tabs and "(   1500 )". A comma in the value
                            // becomes a dot, so a decimal comma from the current culture becomes
                            // C-style.
                            line = line + "#define " + paramIn.parametri[i].CodeName.PadRight(16, ' ');
                            line = line + "\t\t\t";
                            line = line + "( " + paramIn.parametri[i].Value.ToString().PadLeft(6, ' ').Replace(",", ".") + " )";
                            // Range and name comments are added only when the board is not the
                            // floating-point version.
                            if (!server.bc.FloatingPointVersion)
                            {
                                line = line + "\t\t//";
                                line = line + paramIn.parametri[i].Min.ToString().PadLeft(6, ' ') + " <= X <= " + paramIn.parametri[i].Max.ToString().PadLeft(6, ' ');
                                line = line + "\t\t//";
                                line = line + paramIn.parametri[i].Name.ToString();
                            }

                            // A line break follows every parameter except the last in the list, so
                            // a skipped last parameter leaves a trailing break.
                            if (i < paramIn.parametri.Count - 1)
                                line = line + "\r\n";
                        }
                    }
                    fileTemplate = fileTemplate.Replace("//#PARAMS#", line);
                    sw.Write(fileTemplate);
                }
            }
        }

        /// <summary>
        /// Writes one value per line in list order, which is what _loadParametersFromFile reads
        /// back.
        /// </summary>
        private void createFileCSV_ToSaveParameter(CmdClass.MotorControllerSaveParameters_In paramIn)
        {
            if (saveParametersFileCSVDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FileInfo fileCSV = new FileInfo(saveParametersFileCSVDialog.FileName);
                if (fileCSV.Exists)
                {
                    fileCSV.Delete();
                }
                System.IO.StreamWriter sw = new StreamWriter(saveParametersFileCSVDialog.FileName);

                for (int i = 0; i < paramIn.parametri.Count; i++)
                {
                    sw.WriteLine(paramIn.parametri[i].Value.ToString());
                }

                sw.Close();
				sw.Dispose();
			}
        }
		

		// Get Flash version from the Flash ActiveX control
		private static void GetFlashVersion(out FlashVersion versRet, out int intVersion)
		{
			// A throwaway FormFlash creates the ActiveX control. If the control is not installed
			// or the call fails, versRet stays NoFlash. Example: a value of 0x000A0002 is at least
			// Flash10 but below Flash103, so Flash10 is returned.
			FormFlash FlashForm = null;
			intVersion = 0;
			AxShockwaveFlashObjects.AxShockwaveFlash flashObj = null;
			versRet = FlashVersion.NoFlash;

			try
			{
				FlashForm = new FormFlash();
				flashObj = FlashForm.Flash;
				intVersion = flashObj.FlashVersion();
				if (intVersion >= (int) FlashVersion.Flash103)
                    versRet = FlashVersion.Flash103;
                else if (intVersion >= (int)FlashVersion.Flash10)
                    versRet = FlashVersion.Flash10;
				else if (intVersion >= (int) FlashVersion.Flash9)
					versRet = FlashVersion.Flash9;
				else if (intVersion >= (int) FlashVersion.Flash8)
					versRet = FlashVersion.Flash8;
				else if (intVersion >= (int) FlashVersion.Flash7)
					versRet = FlashVersion.Flash7;
				else if (intVersion >= (int) FlashVersion.Flash6)
					versRet = FlashVersion.Flash6;
				else if (intVersion >= (int) FlashVersion.Flash5)
					versRet = FlashVersion.Flash5;
				else
					versRet = FlashVersion.Flash4OrLess;
			}
			catch { }

			// The helper form is disposed in every case, and errors from disposal are ignored.
			try { if (FlashForm != null) FlashForm.Dispose(); } catch { }
			FlashForm = null;
		}

		// Controlla versione di Flash, aggiorna il flashOCX se necessario.
		// NB: registrare il dipositivio FlashPlayer. Da fare come amministratore.
		public static void CheckFlashVersion( bool ForzaRegistrazione, out bool Restart, out bool Quit )
		{
			Restart = false;
			Quit = false;

			FlashVersion ver;
			int intVersion;
			GetFlashVersion( out ver, out intVersion );

			System.Console.Out.WriteLine( "Current flash version is " + ver.ToString() + " (" + intVersion + ")" );
            // Registration runs when forced or when the version is below Flash103, which includes
            // NoFlash.
            if (ForzaRegistrazione || (ver < FlashVersion.Flash103))
            {
                try
				{
					DirectoryInfo DirCurr = new DirectoryInfo( AppDomain.CurrentDomain.BaseDirectory );
					// flash.ocx in the program folder is preferred; otherwise the first flash*.ocx
					// found is used.
					FileInfo[] OcxCurr = DirCurr.GetFiles( "flash.ocx" );
					if( OcxCurr.Length == 0 )
						OcxCurr = DirCurr.GetFiles( "flash*.ocx" );
					
					if (OcxCurr.Length != 0)
					{
						// trova cartella dove copiare l'ocx
						string ffolder = Environment.SystemDirectory + "\\macromed\\Flash";
						if (!Directory.Exists(ffolder))
							Directory.CreateDirectory(ffolder);
						string nomeOcx = OcxCurr[0].Name;
						string pathOcx = ffolder + "\\" + nomeOcx;

						// Tries up to 100 destinations: the source name first, then flash1.ocx to
						// flash99.ocx. An existing file is deleted if possible, and otherwise the
						// next name is tried. The first successful copy ends the loop, and pathOcx
						// keeps the last name tried.
						for( int i = 0; i < 100; i++ )
						{
							if( i > 0 )
							{
								nomeOcx = "flash" + i + ".ocx";
								pathOcx = ffolder + "\\" + nomeOcx;
							}

							if( File.Exists( pathOcx ) )
							{
								try { File.Delete( pathOcx ); }
								catch {}
							}
							
							if( !File.Exists( pathOcx ) )
							{
								try
								{
									OcxCurr[0].CopyTo( pathOcx );
									break;
								}
								catch { }
							}
						}

						// Registers silently through a temporary batch file. Restart is set
						// whatever the outcome of regsvr32.
						executeCommand("regsvr32 \"" + pathOcx + "\" /s");
						Restart = true;
					}
					else
					{
						// errore!!
						System.Windows.Forms.MessageBox.Show( "Bad flash version. Cannot find ocx file for the update" );
						Quit = true;
					}
				}
				catch (Exception e)
				{
					System.Windows.Forms.MessageBox.Show( "Bad flash version. Cannot update: " + e.Message ); 
					Quit = true;
				}
			}
		}

		public void RestartAndExit( string argomentoAggiuntivo )
		{
			try
			{
				RestartApplication( argomentoAggiuntivo );
				Application.Exit();
			}
			catch{}
		}

		/// <summary>
		/// Starts a new copy of the executable with the current arguments, skipping the program
		/// path, plus the extra one. For example, /A plus /FLASHUPDATED gives " /A /FLASHUPDATED".
		/// Any failure is swallowed.
		/// </summary>
		public static void RestartApplication( string argomentoAggiuntivo )
		{
			try
			{
				string argom = "";
				for( int i = 1; i < Environment.GetCommandLineArgs().Length; i++ )
				{
					argom = argom + " " + Environment.GetCommandLineArgs()[i];
				}

				Process proc = new Process
				{
					StartInfo = { 
								FileName = Application.ExecutablePath, 
								WorkingDirectory = Environment.CurrentDirectory,
								Arguments = argom + " " + argomentoAggiuntivo 
							}
				};
                proc.Start();

			}
			catch{}
		}

		/// <summary>
		/// Runs the command through MSExecute.bat in the program folder, and the batch file also
		/// deletes itself relative to that working folder. Waits up to 20 seconds, kills the
		/// process if it is still running, then removes any batch file left behind. All errors are
		/// ignored.
		/// </summary>
		private static void executeCommand( string command )
		{
			Process proc = new Process();
			FileInfo FileCmd = new FileInfo( AppDomain.CurrentDomain.BaseDirectory + "MSExecute.bat" );
			try
			{
				if( FileCmd.Exists ) FileCmd.Delete();

				StreamWriter sw = FileCmd.CreateText();
				sw.WriteLine( "@echo off" );
				sw.WriteLine( command );
				sw.WriteLine( "del MSExecute.bat" );
				sw.Close();

				proc.StartInfo.FileName = FileCmd.FullName;
				proc.StartInfo.Verb = "Open";
				proc.StartInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
				if (proc.Start())
				{
					proc.WaitForExit( 1000 * 20 );
					if( ! proc.HasExited )
						proc.Kill();
				}
			}
			catch{}

			try { if( FileCmd.Exists ) FileCmd.Delete();   }catch{}
		}

#region mousemove
		/// <summary>
		/// The timer stops first, so a failed delete restarts it and retries one interval later.
		/// Refresh is needed because FileInfo caches Exists. An exception is logged and ends the
		/// retries.
		/// </summary>
		private void timerDeleteTempFiles_Tick(object sender, EventArgs e)
		{
			timerDeleteTempFiles.Stop();

			int numErr = 0;
			try
			{
				fileInterface.Refresh();
				if( fileInterface.Exists ) { fileInterface.Delete(); }
				fileInterface.Refresh();
				if( fileInterface.Exists ) { numErr++; }
			}
			catch ( Exception ex )
			{
                TM_Log.traceException(ex);
			}

			if (numErr > 0)
			{
				timerDeleteTempFiles.Start();
			}
		}

		/// <summary>
		/// After the Flash handle is removed from the filter and the server is disposed, the tick
		/// handler is called directly for a last attempt to delete the file.
		/// </summary>
		private void MainForm_FormClosing( object sender, FormClosingEventArgs e )
		{
			if( rightButtonMessageFilter != null )
				rightButtonMessageFilter.removeHandleToFilter( axShockwaveFlash1.Handle );

			server.Dispose();

			timerDeleteTempFiles_Tick( null, null );
		}

		/// <summary>
		/// No interval is set for timerMoveWindows, so it uses the Timer default.
		/// </summary>
		private void startWinMove()
		{
			xMouseStart = Cursor.Position.X;
			yMouseStart = Cursor.Position.Y;
			xWinStart = this.Left;
			yWinStart = this.Top;
			timerMoveWindows.Start();
		}

		private void timerMoveWindows_Tick(object sender, EventArgs e)
		{
			// Example: the cursor moving from (500, 300) to (530, 290) moves a window that started
			// at (100, 50) to (130, 40). Releasing the left button stops the drag.
			if ((Control.MouseButtons & MouseButtons.Left) != 0)
			{
				int xGap = (Cursor.Position.X - xMouseStart);
				int yGap = (Cursor.Position.Y - yMouseStart);
				this.Left = xWinStart + xGap;
				this.Top = yWinStart + yGap;
			}
			else
			{
				timerMoveWindows.Stop();
			}
		}

#endregion

		/// <summary>
		/// Keeps the Flash control filling the client area inside a 1-pixel border, so a 1282-wide
		/// client gives a 1280-wide control at Left 1. Nothing is done before MainForm_Load has
		/// created the control.
		/// </summary>
		private void MainForm_Resize( object sender, EventArgs e )
		{
			if( axShockwaveFlash1 != null )
			{
				axShockwaveFlash1.Left = 1;
				axShockwaveFlash1.Top = 1;
				axShockwaveFlash1.Width = this.ClientSize.Width - 2;
				axShockwaveFlash1.Height = this.ClientSize.Height - 2;
			}
		}
	}


}
