/*
 * Receives command messages from a socket connection and routes each one by its action string to a
 * handler. ElaboraMessaggi is the entry point: it calls the base manager first, then compares the
 * action against the string constants and calls the matching Elabora_ method. A typical handler
 * reads the "Req" input object, runs an overridable Do_ method that fills an output object, and,
 * if the sender asked for a reply, sends back the output with its success flag and error text. The
 * Do_ methods here only report that the command is not implemented, so a subclass must override
 * them to do real work. Two static Send methods go the other way and build outgoing notification
 * messages.
 */
namespace MotorController {
	using System;
	using System.Diagnostics;
	using System.Collections.Generic;
	using TM.Util;
	using TM.Util.TMSocketMessages;
	using MotorController.CmdClass;
	/// <summary>
	/// The action-name constants, the Elabora_ handlers and the dispatch chain belong together.
	/// Adding a command means adding its constant, a handler, a branch in ElaboraMessaggi and a Do_
	/// method. If one of these is missing, the command is never reached or always fails.
	/// </summary>
	public class CmdMotorControl : TSkCommandManager {
		#region Definizioni
		/// <summary>
		/// These strings are matched exactly against msg.Comando.Azione in ElaboraMessaggi, and two
		/// of them name outgoing messages. Changing a value changes what peers must send or will
		/// receive, so both sides must agree.
		/// </summary>
		public const string CmdMotorControllerGetBoardList = "MotorControllerGetBoardList";
		public const string CmdMotorControllerSelectBoard = "MotorControllerSelectBoard";
		public const string CmdMotorControllerIsConnessoToBoard = "MotorControllerIsConnessoToBoard";
		public const string CmdMotorControllerSconnettiFromBoard = "MotorControllerSconnettiFromBoard";
		public const string CmdMotorControllerLeggiVariabili = "MotorControllerLeggiVariabili";
		public const string CmdMotorControllerLeggiParametri = "MotorControllerLeggiParametri";
		public const string CmdMotorControllerLeggiParametroCustom = "MotorControllerLeggiParametroCustom";
		public const string CmdMotorControllerScriviParametroCustom = "MotorControllerScriviParametroCustom";
		public const string CmdMotorControllerSetRPM = "MotorControllerSetRPM";
		public const string CmdMotorControllerSetPosition = "MotorControllerSetPosition";
		public const string CmdMotorControllerStartDemo = "MotorControllerStartDemo";
		public const string CmdMotorControllerScriviParametri = "MotorControllerScriviParametri";
		public const string CmdMotorControllerStartMotor = "MotorControllerStartMotor";
		public const string CmdMotorControllerStartMotorAuto = "MotorControllerStartMotorAuto";
		public const string CmdMotorControllerStartMotorIdentification = "MotorControllerStartMotorIdentification";
		public const string CmdMotorControllerSetMotorIdentification = "MotorControllerSetMotorIdentification";
		public const string CmdMotorControllerStopMotor = "MotorControllerStopMotor";
		public const string CmdMotorControllerChangeTuning = "MotorControllerChangeTuning";
		public const string CmdMotorControllerSetState = "MotorControllerSetState";
		public const string CmdMotorControllerSetSel = "MotorControllerSetSel";
		public const string CmdMotorControllerReadOscilloscope = "MotorControllerReadOscilloscope";
		public const string CmdMotorControllerLoadParameters = "MotorControllerLoadParameters";
		public const string CmdMotorControllerSaveParameters = "MotorControllerSaveParameters";
		public const string CmdMotorControllerSendParametersLoaded = "MotorControllerSendParametersLoaded";
		public const string CmdMotorControllerSendParametersSaved = "MotorControllerSendParametersSaved";
		public const string CmdMotorControllerDataLogCreateFile = "MotorControllerDataLogCreateFile";
		public const string CmdMotorControllerDataLogWrite = "MotorControllerDataLogWrite";
		public const string CmdMotorControllerDataLogCloseFile = "MotorControllerDataLogCloseFile";
		public const string CmdMotorControllerDataLogResetFile = "MotorControllerDataLogResetFile";
		#endregion
		#region Ricezione MotorControllerGetBoardList [*gen.CmdRecDecl]
		/// <summary>
		/// Each handler follows the same shape: it builds the output object, calls the Do_ method
		/// inside an inner try, and then replies. The inner catch turns any exception from Do_ into
		/// a failed result that can still be sent back. The outer catch only logs, so a failure
		/// while building or sending the reply leaves the sender with no answer.
		/// </summary>
		public void Elabora_GetBoardList( TSkMsg msg ) {
			try {
				// The output is created before Do_ runs so that the catch block below has an
				// object to write the error into, even when Do_ throws at its very start.
				var ParamOut = new MotorControllerGetBoardList_Out();
				try {
					// ParamOut is passed by ref, so an override may replace it with a new
					// instance. The object left in the variable afterwards is the one sent back.
					Do_GetBoardList( ref ParamOut,  msg );
				} catch (Exception exDo) {
					// The exception text goes to the caller, and Responso is forced false. This
					// gives the same result shape as the default Do_ stub, so a client handles
					// both cases the same way.
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					// The error is logged under the "SOCKETCMD" category with the command name,
					// and then the full exception is traced. This keeps the cause on the server
					// side even if no reply is requested.
					TM.Tools.TM_Log.Log("Error on execute 'GetBoardList'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
				if (msg.RichiediRisposta) {
					// The full output object travels as the "Ret" parameter. Responso and Errore
					// are also copied onto the response itself, so a client can check the outcome
					// without deserializing "Ret".
					msg.Response.addParam("Ret").setClass( ParamOut );
					msg.Response.Responso = ParamOut.Responso;
					msg.Response.Errore = ParamOut.Errore;
					// A reply is sent only when the sender asked for one. For fire-and-forget
					// messages, both success and failure are visible only in the log.
					msg.SendResponse();
				}
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerSelectBoard [*gen.CmdRecDecl]
		/// <summary>
		/// This handler has input: the "Req" parameter is read before the output object exists. If
		/// reading it throws, control skips Do_ and the inner catch and lands in the outer catch.
		/// In that case the error is only logged and no reply is sent.
		/// </summary>
		public void Elabora_SelectBoard( TSkMsg msg ) {
			try {
				var ParamIn = new MotorControllerSelectBoard_In();
				// asClass fills the ParamIn instance created just above, so ParamIn must be a new
				// object of the type the sender serialized.
				msg.Comando.getParam("Req").asClass( ParamIn );
				var ParamOut = new MotorControllerSelectBoard_Out();
				try {
					Do_SelectBoard( ParamIn, ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'SelectBoard'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
				if (msg.RichiediRisposta) {
					msg.Response.addParam("Ret").setClass( ParamOut );
					msg.Response.Responso = ParamOut.Responso;
					msg.Response.Errore = ParamOut.Errore;
					msg.SendResponse();
				}
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerIsConnessoToBoard [*gen.CmdRecDecl]
		/// <summary>
		/// Same input-then-output shape as SelectBoard. The output type carries the connection
		/// result back in "Ret".
		/// </summary>
		public void Elabora_IsConnessoToBoard( TSkMsg msg ) {
			try {
				var ParamIn = new MotorControllerIsConnessoToBoard_In();
				// A failure to read "Req" here ends the handler in the outer catch, with no reply
				// sent.
				msg.Comando.getParam("Req").asClass( ParamIn );
				var ParamOut = new MotorControllerIsConnessoToBoard_Out();
				try {
					Do_IsConnessoToBoard( ParamIn, ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'IsConnessoToBoard'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
				if (msg.RichiediRisposta) {
					msg.Response.addParam("Ret").setClass( ParamOut );
					msg.Response.Responso = ParamOut.Responso;
					msg.Response.Errore = ParamOut.Errore;
					msg.SendResponse();
				}
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerSconnettiFromBoard [*gen.CmdRecDecl]
		/// <summary>
		/// This handler takes no input. Only the output object is built and returned through "Ret"
		/// when a reply is wanted.
		/// </summary>
		public void Elabora_SconnettiFromBoard( TSkMsg msg ) {
			try {
				var ParamOut = new MotorControllerSconnettiFromBoard_Out();
				try {
					Do_SconnettiFromBoard( ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'SconnettiFromBoard'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
				if (msg.RichiediRisposta) {
					msg.Response.addParam("Ret").setClass( ParamOut );
					msg.Response.Responso = ParamOut.Responso;
					msg.Response.Errore = ParamOut.Errore;
					msg.SendResponse();
				}
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerLeggiVariabili [*gen.CmdRecDecl]
		/// <summary>
		/// Another handler with no input. Whatever Do_LeggiVariabili puts into its output object is
		/// serialized whole into "Ret".
		/// </summary>
		public void Elabora_LeggiVariabili( TSkMsg msg ) {
			try {
				var ParamOut = new MotorControllerLeggiVariabili_Out();
				try {
					Do_LeggiVariabili( ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'LeggiVariabili'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
				if (msg.RichiediRisposta) {
					msg.Response.addParam("Ret").setClass( ParamOut );
					msg.Response.Responso = ParamOut.Responso;
					msg.Response.Errore = ParamOut.Errore;
					msg.SendResponse();
				}
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerLeggiParametri [*gen.CmdRecDecl]
		/// <summary>
		/// Reads "Req" into its input type and replies with a typed output in "Ret", following the
		/// SelectBoard pattern.
		/// </summary>
		public void Elabora_LeggiParametri( TSkMsg msg ) {
			try {
				var ParamIn = new MotorControllerLeggiParametri_In();
				msg.Comando.getParam("Req").asClass( ParamIn );
				var ParamOut = new MotorControllerLeggiParametri_Out();
				try {
					Do_LeggiParametri( ParamIn, ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'LeggiParametri'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
				if (msg.RichiediRisposta) {
					msg.Response.addParam("Ret").setClass( ParamOut );
					msg.Response.Responso = ParamOut.Responso;
					msg.Response.Errore = ParamOut.Errore;
					msg.SendResponse();
				}
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerLeggiParametroCustom [*gen.CmdRecDecl]
		/// <summary>
		/// Same pattern as LeggiParametri, with a distinct input type for the custom-parameter
		/// request.
		/// </summary>
		public void Elabora_LeggiParametroCustom( TSkMsg msg ) {
			try {
				var ParamIn = new MotorControllerLeggiParametroCustom_In();
				msg.Comando.getParam("Req").asClass( ParamIn );
				var ParamOut = new MotorControllerLeggiParametroCustom_Out();
				try {
					Do_LeggiParametroCustom( ParamIn, ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'LeggiParametroCustom'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
				if (msg.RichiediRisposta) {
					msg.Response.addParam("Ret").setClass( ParamOut );
					msg.Response.Responso = ParamOut.Responso;
					msg.Response.Errore = ParamOut.Errore;
					msg.SendResponse();
				}
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerScriviParametroCustom [*gen.CmdRecDecl]
		/// <summary>
		/// Status-only command: the output is the plain CmdParamOut. The reply below carries just
		/// Responso and Errore, with no "Ret" parameter.
		/// </summary>
		public void Elabora_ScriviParametroCustom( TSkMsg msg ) {
			try {
				var ParamIn = new MotorControllerScriviParametroCustom_In();
				msg.Comando.getParam("Req").asClass( ParamIn );
				// Because the output is CmdParamOut, an override of Do_ScriviParametroCustom can
				// only report success or an error message. It cannot return data.
				var ParamOut = new CmdParamOut();
				try {
					Do_ScriviParametroCustom( ParamIn, ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'ScriviParametroCustom'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
				if (msg.RichiediRisposta) {
					// No "Ret" is added here, unlike the typed handlers. The client sees only the
					// flag and the error text.
					msg.Response.Responso = ParamOut.Responso;
					msg.Response.Errore = ParamOut.Errore;
					msg.SendResponse();
				}
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerSetRPM [*gen.CmdRecDecl]
		/// <summary>
		/// Status-only with input: it reads "Req" and replies with just Responso and Errore when a
		/// reply is requested.
		/// </summary>
		public void Elabora_SetRPM( TSkMsg msg ) {
			try {
				var ParamIn = new MotorControllerSetRPM_In();
				msg.Comando.getParam("Req").asClass( ParamIn );
				var ParamOut = new CmdParamOut();
				try {
					Do_SetRPM( ParamIn, ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'SetRPM'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
				if (msg.RichiediRisposta) {
					msg.Response.Responso = ParamOut.Responso;
					msg.Response.Errore = ParamOut.Errore;
					msg.SendResponse();
				}
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerSetPosition [*gen.CmdRecDecl]
		/// <summary>
		/// Same shape as SetRPM, using its own input type.
		/// </summary>
		public void Elabora_SetPosition( TSkMsg msg ) {
			try {
				var ParamIn = new MotorControllerSetPosition_In();
				msg.Comando.getParam("Req").asClass( ParamIn );
				var ParamOut = new CmdParamOut();
				try {
					Do_SetPosition( ParamIn, ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'SetPosition'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
				if (msg.RichiediRisposta) {
					msg.Response.Responso = ParamOut.Responso;
					msg.Response.Errore = ParamOut.Errore;
					msg.SendResponse();
				}
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerStartDemo [*gen.CmdRecDecl]
		/// <summary>
		/// Takes no input and replies with status only. If Do_StartDemo is not overridden, the
		/// reply is Responso false with the "Missing function" text.
		/// </summary>
		public void Elabora_StartDemo( TSkMsg msg ) {
			try {
				var ParamOut = new CmdParamOut();
				try {
					Do_StartDemo( ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'StartDemo'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
				if (msg.RichiediRisposta) {
					msg.Response.Responso = ParamOut.Responso;
					msg.Response.Errore = ParamOut.Errore;
					msg.SendResponse();
				}
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerScriviParametri [*gen.CmdRecDecl]
		/// <summary>
		/// Typed input and typed output. The output object returned through "Ret" is whatever
		/// Do_ScriviParametri leaves in ParamOut.
		/// </summary>
		public void Elabora_ScriviParametri( TSkMsg msg ) {
			try {
				var ParamIn = new MotorControllerScriviParametri_In();
				msg.Comando.getParam("Req").asClass( ParamIn );
				var ParamOut = new MotorControllerScriviParametri_Out();
				try {
					Do_ScriviParametri( ParamIn, ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'ScriviParametri'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
				if (msg.RichiediRisposta) {
					msg.Response.addParam("Ret").setClass( ParamOut );
					msg.Response.Responso = ParamOut.Responso;
					msg.Response.Errore = ParamOut.Errore;
					msg.SendResponse();
				}
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerStartMotor [*gen.CmdRecDecl]
		/// <summary>
		/// Reads "Req", runs Do_StartMotor and returns the typed output in "Ret" when asked.
		/// </summary>
		public void Elabora_StartMotor( TSkMsg msg ) {
			try {
				var ParamIn = new MotorControllerStartMotor_In();
				msg.Comando.getParam("Req").asClass( ParamIn );
				var ParamOut = new MotorControllerStartMotor_Out();
				try {
					Do_StartMotor( ParamIn, ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'StartMotor'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
				if (msg.RichiediRisposta) {
					msg.Response.addParam("Ret").setClass( ParamOut );
					msg.Response.Responso = ParamOut.Responso;
					msg.Response.Errore = ParamOut.Errore;
					msg.SendResponse();
				}
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerStartMotorAuto [*gen.CmdRecDecl]
		/// <summary>
		/// This handler has no reply step. Even when the sender sets RichiediRisposta, nothing is
		/// sent back, and an exception from Do_ shows up only in the log.
		/// </summary>
		public void Elabora_StartMotorAuto( TSkMsg msg ) {
			try {
				// The typed output is filled, but it is not serialized or sent anywhere in this
				// method.
				var ParamOut = new MotorControllerStartMotorAuto_Out();
				try {
					Do_StartMotorAuto( ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'StartMotorAuto'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerStartMotorIdentification [*gen.CmdRecDecl]
		/// <summary>
		/// Like StartMotorAuto, it runs Do_ and logs failures, but it never sends a response.
		/// </summary>
		public void Elabora_StartMotorIdentification( TSkMsg msg ) {
			try {
				var ParamOut = new MotorControllerStartMotorIdentification_Out();
				try {
					Do_StartMotorIdentification( ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'StartMotorIdentification'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerSetMotorIdentification [*gen.CmdRecDecl]
		/// <summary>
		/// Reads "Req" and runs Do_, but sends no reply. A failure to read "Req" is likewise only
		/// traced.
		/// </summary>
		public void Elabora_SetMotorIdentification( TSkMsg msg ) {
			try {
				var ParamIn = new MotorControllerSetMotorIdentification_In();
				msg.Comando.getParam("Req").asClass( ParamIn );
				var ParamOut = new MotorControllerSetMotorIdentification_Out();
				try {
					Do_SetMotorIdentification( ParamIn, ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'SetMotorIdentification'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerStopMotor [*gen.CmdRecDecl]
		/// <summary>
		/// Takes no input and sends no reply. The outcome in ParamOut stays local unless the
		/// override acts on msg itself.
		/// </summary>
		public void Elabora_StopMotor( TSkMsg msg ) {
			try {
				var ParamOut = new CmdParamOut();
				try {
					Do_StopMotor( ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'StopMotor'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerChangeTuning [*gen.CmdRecDecl]
		/// <summary>
		/// Full request/response handler: it reads "Req", runs Do_ChangeTuning and returns the
		/// typed output in "Ret" when a reply is wanted.
		/// </summary>
		public void Elabora_ChangeTuning( TSkMsg msg ) {
			try {
				var ParamIn = new MotorControllerChangeTuning_In();
				msg.Comando.getParam("Req").asClass( ParamIn );
				var ParamOut = new MotorControllerChangeTuning_Out();
				try {
					Do_ChangeTuning( ParamIn, ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'ChangeTuning'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
				if (msg.RichiediRisposta) {
					// The tuning result object goes out as "Ret", along with the copied status
					// fields.
					msg.Response.addParam("Ret").setClass( ParamOut );
					msg.Response.Responso = ParamOut.Responso;
					msg.Response.Errore = ParamOut.Errore;
					msg.SendResponse();
				}
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerSetState [*gen.CmdRecDecl]
		/// <summary>
		/// Status-only with input: the reply has Responso and Errore but no "Ret".
		/// </summary>
		public void Elabora_SetState( TSkMsg msg ) {
			try {
				var ParamIn = new MotorControllerSetState_In();
				msg.Comando.getParam("Req").asClass( ParamIn );
				var ParamOut = new CmdParamOut();
				try {
					Do_SetState( ParamIn, ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'SetState'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
				if (msg.RichiediRisposta) {
					msg.Response.Responso = ParamOut.Responso;
					msg.Response.Errore = ParamOut.Errore;
					msg.SendResponse();
				}
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerSetSel [*gen.CmdRecDecl]
		/// <summary>
		/// Same as SetState, using its own input type.
		/// </summary>
		public void Elabora_SetSel( TSkMsg msg ) {
			try {
				var ParamIn = new MotorControllerSetSel_In();
				msg.Comando.getParam("Req").asClass( ParamIn );
				var ParamOut = new CmdParamOut();
				try {
					Do_SetSel( ParamIn, ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'SetSel'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
				if (msg.RichiediRisposta) {
					msg.Response.Responso = ParamOut.Responso;
					msg.Response.Errore = ParamOut.Errore;
					msg.SendResponse();
				}
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerReadOscilloscope [*gen.CmdRecDecl]
		/// <summary>
		/// Takes no input and returns a typed output in "Ret". Whatever Do_ReadOscilloscope leaves
		/// in ParamOut is serialized whole into the reply.
		/// </summary>
		public void Elabora_ReadOscilloscope( TSkMsg msg ) {
			try {
				var ParamOut = new MotorControllerReadOscilloscope_Out();
				try {
					Do_ReadOscilloscope( ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'ReadOscilloscope'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
				if (msg.RichiediRisposta) {
					msg.Response.addParam("Ret").setClass( ParamOut );
					msg.Response.Responso = ParamOut.Responso;
					msg.Response.Errore = ParamOut.Errore;
					msg.SendResponse();
				}
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerLoadParameters [*gen.CmdRecDecl]
		/// <summary>
		/// Takes no input and sends no reply. The loaded-parameters notice goes out through
		/// SendParametersLoaded below, but this method does not call it.
		/// </summary>
		public void Elabora_LoadParameters( TSkMsg msg ) {
			try {
				var ParamOut = new CmdParamOut();
				try {
					Do_LoadParameters( ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'LoadParameters'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerSaveParameters [*gen.CmdRecDecl]
		/// <summary>
		/// Reads "Req" and runs Do_SaveParameters, but sends no reply. SendParametersSaved is the
		/// separate outgoing message, and this method does not call it.
		/// </summary>
		public void Elabora_SaveParameters( TSkMsg msg ) {
			try {
				var ParamIn = new MotorControllerSaveParameters_In();
				msg.Comando.getParam("Req").asClass( ParamIn );
				var ParamOut = new CmdParamOut();
				try {
					Do_SaveParameters( ParamIn, ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'SaveParameters'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Invio MotorControllerSendParametersLoaded [*gen.CmdSndDecl]
		/// <summary>
		/// This overload sends to the inherited default destination. DefaultDestinationIdNodo is
		/// cast to int to match the full overload's NodeId parameter.
		/// </summary>
		public static bool SendParametersLoaded( global::MotorController.CmdClass.MotorControllerSendParametersLoaded_In ParamIn, Dictionary<string, object> CmdData, TSkConnectionBase Socket) {
			return SendParametersLoaded(ParamIn, DefaultDestinationTipoNodo, (int)DefaultDestinationIdNodo, CmdData,Socket);
		}
		/// <summary>
		/// Builds and sends the notification. A null CmdData is replaced with an empty dictionary
		/// before CreateMsg receives it. The return value is whatever msg.Send() reports.
		/// </summary>
		public static bool SendParametersLoaded( global::MotorController.CmdClass.MotorControllerSendParametersLoaded_In ParamIn, byte NodeType, int NodeId, Dictionary<string, object> CmdData, TSkConnectionBase Socket) {
			if(CmdData== null)CmdData = new Dictionary<string, object>();
			var msg = CreateMsg(NodeType, NodeId, CmdMotorControllerSendParametersLoaded, CmdData, Socket);		// Create request message
			// The payload uses the same "Req" key that the receiving handlers read with
			// getParam("Req").
			msg.Comando.addParam("Req").setClass( ParamIn );
			return msg.Send();
		}
		#endregion

		#region Invio MotorControllerSendParametersSaved [*gen.CmdSndDecl]
		/// <summary>
		/// Default-destination overload: it forwards to the full overload with the inherited node
		/// type and id.
		/// </summary>
		public static bool SendParametersSaved( global::MotorController.CmdClass.MotorControllerSendParametersSaved_In ParamIn, Dictionary<string, object> CmdData, TSkConnectionBase Socket) {
			return SendParametersSaved(ParamIn, DefaultDestinationTipoNodo, (int)DefaultDestinationIdNodo, CmdData,Socket);
		}
		/// <summary>
		/// Same steps as SendParametersLoaded. Only the action constant and the input type differ.
		/// </summary>
		public static bool SendParametersSaved( global::MotorController.CmdClass.MotorControllerSendParametersSaved_In ParamIn, byte NodeType, int NodeId, Dictionary<string, object> CmdData, TSkConnectionBase Socket) {
			if(CmdData== null)CmdData = new Dictionary<string, object>();
			var msg = CreateMsg(NodeType, NodeId, CmdMotorControllerSendParametersSaved, CmdData, Socket);		// Create request message
			msg.Comando.addParam("Req").setClass( ParamIn );
			return msg.Send();
		}
		#endregion

		#region Ricezione MotorControllerDataLogCreateFile [*gen.CmdRecDecl]
		/// <summary>
		/// Takes no input and sends no reply. The Do_DataLogCreateFile override determines what
		/// happens; failures appear only in the log.
		/// </summary>
		public void Elabora_DataLogCreateFile( TSkMsg msg ) {
			try {
				var ParamOut = new CmdParamOut();
				try {
					Do_DataLogCreateFile( ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'DataLogCreateFile'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerDataLogWrite [*gen.CmdRecDecl]
		/// <summary>
		/// Reads the "Req" payload and runs Do_DataLogWrite, with no reply. A failure to read "Req"
		/// is traced by the outer catch.
		/// </summary>
		public void Elabora_DataLogWrite( TSkMsg msg ) {
			try {
				var ParamIn = new MotorControllerDataLogWrite_In();
				msg.Comando.getParam("Req").asClass( ParamIn );
				var ParamOut = new CmdParamOut();
				try {
					Do_DataLogWrite( ParamIn, ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'DataLogWrite'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerDataLogCloseFile [*gen.CmdRecDecl]
		/// <summary>
		/// Takes no input and sends no reply. The result depends entirely on the
		/// Do_DataLogCloseFile override.
		/// </summary>
		public void Elabora_DataLogCloseFile( TSkMsg msg ) {
			try {
				var ParamOut = new CmdParamOut();
				try {
					Do_DataLogCloseFile( ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'DataLogCloseFile'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion
		#region Ricezione MotorControllerDataLogResetFile [*gen.CmdRecDecl]
		/// <summary>
		/// Takes no input and sends no reply, the same as the other data-log handlers.
		/// </summary>
		public void Elabora_DataLogResetFile( TSkMsg msg ) {
			try {
				var ParamOut = new CmdParamOut();
				try {
					Do_DataLogResetFile( ref ParamOut,  msg );
				} catch (Exception exDo) {
					ParamOut.Errore = exDo.Message;
					ParamOut.Responso = false;
					TM.Tools.TM_Log.Log("Error on execute 'DataLogResetFile'", TM.Tools.TM_Log.ETipoLog.Errore, "SOCKETCMD");
					TM.Tools.TM_Log.traceException( exDo );
				}
//-------- begin_user --------
//--------- end_user ---------
			} catch (Exception ex) { TM.Tools.TM_Log.traceException( ex ); }
		}
		#endregion

		#region Switch Comandi
		/// <summary>
		/// Returns true if either the base manager or one of the branches below handled the
		/// message. The base is always called first, and its result does not stop the chain. So an
		/// action matched by both the base and a branch here is processed by each.
		/// </summary>
		public override bool ElaboraMessaggi( TSkMsg msg ){
			bool ok = false;
			// Recording the base result here keeps ok true even when no branch below matches.
			if ( base.ElaboraMessaggi(msg) ) ok = true;
			// The comparison uses C# string equality, which is ordinal and case-sensitive. For
			// example, "motorcontrollersetrpm" matches no branch, and the method returns false
			// unless the base handled it.
			if ( msg.Comando.Azione == CmdMotorControllerGetBoardList ) {
				ok = true; Elabora_GetBoardList(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerSelectBoard ) {
				ok = true; Elabora_SelectBoard(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerIsConnessoToBoard ) {
				ok = true; Elabora_IsConnessoToBoard(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerSconnettiFromBoard ) {
				ok = true; Elabora_SconnettiFromBoard(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerLeggiVariabili ) {
				ok = true; Elabora_LeggiVariabili(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerLeggiParametri ) {
				ok = true; Elabora_LeggiParametri(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerLeggiParametroCustom ) {
				ok = true; Elabora_LeggiParametroCustom(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerScriviParametroCustom ) {
				ok = true; Elabora_ScriviParametroCustom(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerSetRPM ) {
				ok = true; Elabora_SetRPM(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerSetPosition ) {
				ok = true; Elabora_SetPosition(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerStartDemo ) {
				ok = true; Elabora_StartDemo(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerScriviParametri ) {
				ok = true; Elabora_ScriviParametri(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerStartMotor ) {
				ok = true; Elabora_StartMotor(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerStartMotorAuto ) {
				ok = true; Elabora_StartMotorAuto(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerStartMotorIdentification ) {
				ok = true; Elabora_StartMotorIdentification(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerSetMotorIdentification ) {
				ok = true; Elabora_SetMotorIdentification(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerStopMotor ) {
				ok = true; Elabora_StopMotor(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerChangeTuning ) {
				ok = true; Elabora_ChangeTuning(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerSetState ) {
				ok = true; Elabora_SetState(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerSetSel ) {
				ok = true; Elabora_SetSel(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerReadOscilloscope ) {
				ok = true; Elabora_ReadOscilloscope(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerLoadParameters ) {
				ok = true; Elabora_LoadParameters(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerSaveParameters ) {
				ok = true; Elabora_SaveParameters(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerDataLogCreateFile ) {
				ok = true; Elabora_DataLogCreateFile(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerDataLogWrite ) {
				ok = true; Elabora_DataLogWrite(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerDataLogCloseFile ) {
				ok = true; Elabora_DataLogCloseFile(msg);
			} else if ( msg.Comando.Azione == CmdMotorControllerDataLogResetFile ) {
				ok = true; Elabora_DataLogResetFile(msg);
			}
			// A true result means only that a handler was called. A handler that failed internally
			// still yields true.
			return ok;
		}
		#endregion
		#region Dispatcher dei Comandi
		/// <summary>
		/// Each Do_ method is a default stub. It writes a "Missing function" message into Errore
		/// and sets Responso false. With no override, a GetBoardList request that asks for a reply
		/// gets Responso false and that text, both in "Ret" and on the response itself.
		/// </summary>
		public virtual void Do_GetBoardList( ref MotorControllerGetBoardList_Out ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerGetBoardList";
			ParamOut.Responso = false;
		}
		/// <summary>
		/// An override receives the already-filled ParamIn. It should set Responso and Errore on
		/// ParamOut, because the handler copies exactly those fields into the reply.
		/// </summary>
		public virtual void Do_SelectBoard( MotorControllerSelectBoard_In ParamIn, ref MotorControllerSelectBoard_Out ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerSelectBoard";
			ParamOut.Responso = false;
		}
		public virtual void Do_IsConnessoToBoard( MotorControllerIsConnessoToBoard_In ParamIn, ref MotorControllerIsConnessoToBoard_Out ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerIsConnessoToBoard";
			ParamOut.Responso = false;
		}
		public virtual void Do_SconnettiFromBoard( ref MotorControllerSconnettiFromBoard_Out ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerSconnettiFromBoard";
			ParamOut.Responso = false;
		}
		public virtual void Do_LeggiVariabili( ref MotorControllerLeggiVariabili_Out ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerLeggiVariabili";
			ParamOut.Responso = false;
		}
		public virtual void Do_LeggiParametri( MotorControllerLeggiParametri_In ParamIn, ref MotorControllerLeggiParametri_Out ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerLeggiParametri";
			ParamOut.Responso = false;
		}
		public virtual void Do_LeggiParametroCustom( MotorControllerLeggiParametroCustom_In ParamIn, ref MotorControllerLeggiParametroCustom_Out ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerLeggiParametroCustom";
			ParamOut.Responso = false;
		}
		/// <summary>
		/// For status-only commands, the override reports through CmdParamOut alone, so only
		/// Responso and Errore reach the caller.
		/// </summary>
		public virtual void Do_ScriviParametroCustom( MotorControllerScriviParametroCustom_In ParamIn, ref CmdParamOut ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerScriviParametroCustom";
			ParamOut.Responso = false;
		}
		public virtual void Do_SetRPM( MotorControllerSetRPM_In ParamIn, ref CmdParamOut ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerSetRPM";
			ParamOut.Responso = false;
		}
		public virtual void Do_SetPosition( MotorControllerSetPosition_In ParamIn, ref CmdParamOut ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerSetPosition";
			ParamOut.Responso = false;
		}
		public virtual void Do_StartDemo( ref CmdParamOut ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerStartDemo";
			ParamOut.Responso = false;
		}
		public virtual void Do_ScriviParametri( MotorControllerScriviParametri_In ParamIn, ref MotorControllerScriviParametri_Out ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerScriviParametri";
			ParamOut.Responso = false;
		}
		public virtual void Do_StartMotor( MotorControllerStartMotor_In ParamIn, ref MotorControllerStartMotor_Out ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerStartMotor";
			ParamOut.Responso = false;
		}
		/// <summary>
		/// Whatever this override writes to ParamOut is not sent, because Elabora_StartMotorAuto
		/// has no reply step.
		/// </summary>
		public virtual void Do_StartMotorAuto( ref MotorControllerStartMotorAuto_Out ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerStartMotorAuto";
			ParamOut.Responso = false;
		}
		public virtual void Do_StartMotorIdentification( ref MotorControllerStartMotorIdentification_Out ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerStartMotorIdentification";
			ParamOut.Responso = false;
		}
		public virtual void Do_SetMotorIdentification( MotorControllerSetMotorIdentification_In ParamIn, ref MotorControllerSetMotorIdentification_Out ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerSetMotorIdentification";
			ParamOut.Responso = false;
		}
		/// <summary>
		/// Elabora_StopMotor sends no reply, so this stub's error text shows up nowhere, not even
		/// in the log, since it does not throw.
		/// </summary>
		public virtual void Do_StopMotor( ref CmdParamOut ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerStopMotor";
			ParamOut.Responso = false;
		}
		public virtual void Do_ChangeTuning( MotorControllerChangeTuning_In ParamIn, ref MotorControllerChangeTuning_Out ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerChangeTuning";
			ParamOut.Responso = false;
		}
		public virtual void Do_SetState( MotorControllerSetState_In ParamIn, ref CmdParamOut ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerSetState";
			ParamOut.Responso = false;
		}
		public virtual void Do_SetSel( MotorControllerSetSel_In ParamIn, ref CmdParamOut ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerSetSel";
			ParamOut.Responso = false;
		}
		public virtual void Do_ReadOscilloscope( ref MotorControllerReadOscilloscope_Out ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerReadOscilloscope";
			ParamOut.Responso = false;
		}
		/// <summary>
		/// Like the other no-reply commands, a failure here is visible only if the override throws,
		/// which makes the handler log it.
		/// </summary>
		public virtual void Do_LoadParameters( ref CmdParamOut ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerLoadParameters";
			ParamOut.Responso = false;
		}
		public virtual void Do_SaveParameters( MotorControllerSaveParameters_In ParamIn, ref CmdParamOut ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerSaveParameters";
			ParamOut.Responso = false;
		}
		/// <summary>
		/// The four data-log stubs share the no-reply behavior. An override that wants its failure
		/// recorded must throw rather than only set Errore.
		/// </summary>
		public virtual void Do_DataLogCreateFile( ref CmdParamOut ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerDataLogCreateFile";
			ParamOut.Responso = false;
		}
		public virtual void Do_DataLogWrite( MotorControllerDataLogWrite_In ParamIn, ref CmdParamOut ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerDataLogWrite";
			ParamOut.Responso = false;
		}
		public virtual void Do_DataLogCloseFile( ref CmdParamOut ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerDataLogCloseFile";
			ParamOut.Responso = false;
		}
		public virtual void Do_DataLogResetFile( ref CmdParamOut ParamOut, TSkMsg msg ){
			ParamOut.Errore = "Missing function for command MotorControllerDataLogResetFile";
			ParamOut.Responso = false;
		}
		#endregion
	}
} // namespace
