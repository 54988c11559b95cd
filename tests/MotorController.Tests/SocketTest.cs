/*
 * Exercises the socket service over a real connection through Banco and Client, along with the TM
 * library types it uses. The tests cover listing and selecting boards from the ini files next to
 * the program, and the full setup description a selection returns. They also check that a client
 * disconnecting stops the motor and closes the port, and that a reply or message reaches only the
 * client it is addressed to. The last tests check that the binary streams and the ini file
 * round-trip exactly what was written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MotorController.CmdClass;
using TM.Tools;
using TM.Util;
using TM.Util.TMSocketMessages;
using Xunit;

namespace MotorController.Tests
{
    /// <summary>
    /// The socket service over a real connection, and the TM library replacement beneath it.
    /// </summary>
    public class SocketTest
    {
        [Fact]
        public void GetBoardListDaIFileIniAccantoAlProgramma()
        {
            // A second ini file placed beside the program appears in the board list under its name
            // without extension. It is deleted in finally so other tests see only MotorBoard.
            string seconda = Path.Combine(Programma.Cartella, "Seconda.ini");
            File.WriteAllText(seconda, "[MAIN]\n");
            try
            {
                using (Banco banco = new Banco())
                {
                    MotorControllerGetBoardList_Out lista = banco.Client.Ret<MotorControllerGetBoardList_Out>(CmdMotorControl.CmdMotorControllerGetBoardList);
                    Assert.True(lista.Responso);
                    Assert.Equal(new[] { "MotorBoard", "Seconda" }, lista.boards.OrderBy(n => n).ToArray());
                }
            }
            finally
            {
                File.Delete(seconda);
            }
        }

        [Fact]
        public void SelectBoardRendeLaDescrizioneIntera()
        {
            using (Banco banco = new Banco())
            {
                // An unknown name fails. The lower-case "motorboard" is accepted, so names match
                // regardless of case.
                Assert.False(banco.Seleziona("Nessuna").Responso);
                MotorControllerSelectBoard_Out scelta = banco.Seleziona("motorboard");
                Assert.True(scelta.Responso);
                TOSetup setup = scelta.Setup;
                Assert.Equal("Motor Control Demonstrator", setup.Title1);
                // Parameter indices and memory offsets are compared in one array, in the order
                // listed.
                Assert.Equal(new[] { 3, 19, 10, 65, 66, 67, 0 }, new[] { setup.MaxSpeedParameterIndex, setup.MaxPositionParameterIndex, setup.AlgorithmTypeIndex, setup.MonitorOffset, setup.OutputOffset, setup.OutputPositionOffset, setup.ParameterOffset });
                Assert.Equal(new[] { "SPEED", "SPEED_REF" }, setup.Graphs[0].Lines.Select(l => l.Data).ToArray());
                Assert.Equal(0xFF0000, setup.Graphs[0].Lines[0].Color);
                Assert.Equal("POSITION", setup.GraphsPosition[0].Lines[0].Data);
                Assert.Equal(20, setup.Parameters.Count);
                TOParameter velocita = setup.Parameters[2];
                Assert.Equal(new object[] { 3, "Max speed", "rpm", 100, 6000, "MAX_SPEED" }, new object[] { velocita.Index, velocita.Name, velocita.Unit, velocita.Min, velocita.Max, velocita.CodeName });
                Assert.Equal(10, setup.MonitorValues.Count);
                // BoardStatusLedProperty is the index of the monitor value named "Status".
                Assert.Equal("Status", setup.MonitorValues.Single(m => m.Index == setup.BoardStatusLedProperty).Name);
                Assert.Equal(new[] { 1, 3, 4, 9 }, setup.MonitorPositionsValues.Select(m => m.Index).ToArray());
                Assert.Equal(1, setup.MonitorValues[5].Decimal);
                Assert.Equal("Simulated motor board", setup.BoardStatusInfo[0].Value);
                // Of the four status LEDs, only the last is an alarm.
                Assert.Equal(new[] { false, false, false, true }, setup.BoardStatusLed.Select(l => l.Alarm).ToArray());
                Assert.Equal(3, setup.AlgorithmDesk.Count);
            }
        }

        [Fact]
        public void ClientCheSiScollegaFermaIlMotoreEChiudeLaPorta()
        {
            using (Banco banco = new Banco(false))
            {
                Assert.True(banco.Client.Invia(CmdMotorControl.CmdMotorControllerSetRPM, new MotorControllerSetRPM_In { velocita = 800 }).Response.Responso);
                // Disposing the client is enough for the server to close the port. The last frame
                // the board receives is the same stop frame sent by disconnection.
                banco.Client.Dispose();
                Assert.True(Programma.Attendi(() => !Server.instance.bc.SerialeAperta, 5000));
                Assert.EndsWith("command 03 address 66 data 42-00-00-00", banco.Scheda.Log.Trim());
            }
        }

        [Fact]
        public void FlussiRendonoEsattamenteCioCheHannoScritto()
        {
            MemoryStream stream = new MemoryStream();
            TMDataOutput output = new TMDataOutput(stream);
            // null and "" are both written, and they must read back as different values.
            output.writeString(null);
            output.writeString("");
            output.writeString("perché");
            output.writeInt(-123456789);
            output.writeShort(-2);
            // 200 reads back as 200, so readByte returns the byte unsigned.
            output.writeByte(200);
            output.writeBool(true);
            output.writeDouble(-0.1);
            stream.Position = 0;
            TMDataInput input = new TMDataInput(stream);
            Assert.Null(input.readString());
            Assert.Equal("", input.readString());
            Assert.Equal("perché", input.readString());
            Assert.Equal(-123456789, input.readInt());
            Assert.Equal(-2, input.readShort());
            Assert.Equal(200, input.readByte());
            Assert.True(input.readBool());
            Assert.Equal(-0.1, input.readDouble());
            // Reading past the last written value throws EndOfStreamException rather than
            // returning a default.
            Assert.Throws<EndOfStreamException>(() => input.readByte());
        }

        [Fact]
        public void LaRispostaArrivaSoloAlClientCheHaChiesto()
        {
            using (Banco banco = new Banco())
            using (Client altro = new Client(2))
            {
                Assert.NotNull(altro.Invia(CmdMotorControl.CmdMotorControllerGetBoardList));
                TSkMsg risposta = banco.Client.Invia(CmdMotorControl.CmdMotorControllerGetBoardList);
                Assert.NotNull(risposta);
                // The reply to the first client's request must not reach the second one within 500
                // ms.
                Assert.Null(altro.Attendi(m => m.ID == risposta.ID, 500));
                // A message created with 2 reaches the client built with 2 and no other. With 3,
                // for which no client is connected, Send returns false.
                TSkMsg notizia = TSkCommandManager.CreateMsg(1, 2, "Notizia", null, Server.instance.skServer);
                Assert.True(notizia.Send());
                Assert.NotNull(altro.Attendi(m => m.Comando.Azione == "Notizia", 2000));
                Assert.Null(banco.Client.Attendi(m => m.Comando.Azione == "Notizia", 500));
                Assert.False(TSkCommandManager.CreateMsg(1, 3, "Notizia", null, Server.instance.skServer).Send());
            }
        }

        [Fact]
        public void IniLettoEScrittoTenendoLeAltreRighe()
        {
            // A unique name, so concurrent or leftover runs do not share a file. It is deleted in
            // finally.
            string nome = "prova-" + Guid.NewGuid().ToString("N") + ".ini";
            string percorso = Path.Combine(Programma.Cartella, nome);
            File.WriteAllLines(percorso, new[] { "; commento", "[MAIN]", "ComPort=COM1", "", "[Altro]", "Chiave = valore" });
            try
            {
                TM_IniFile ini = new TM_IniFile(nome);
                // Section and key names match regardless of case, and spaces around '=' are
                // trimmed from the value.
                Assert.Equal("COM1", ini.Read("main", "comport", "x"));
                Assert.Equal("valore", ini.Read("Altro", "Chiave", "x"));
                Assert.Equal("x", ini.Read("MAIN", "BaudRate", "x"));
                // With true, the missing default is also written to the file, which is why
                // BaudRate=9600 appears in MAIN below.
                Assert.Equal("9600", ini.Read("MAIN", "BaudRate", "9600", true));
                ini.Write("MAIN", "ComPort", "/dev/ttyUSB0");
                ini.Write("Nuova", "A", "1");
                // The comment and blank line stay in place, an existing key is rewritten in its
                // line, and a new section is appended at the end.
                Assert.Equal(new[] { "; commento", "[MAIN]", "ComPort=/dev/ttyUSB0", "BaudRate=9600", "", "[Altro]", "Chiave = valore", "[Nuova]", "A=1" }, File.ReadAllLines(percorso));
                // toInt trims spaces, returns 0 for text that is not a number, and returns the
                // given default for an empty string.
                Assert.Equal(7, TM_Util.toInt(" 7 "));
                Assert.Equal(0, TM_Util.toInt("sette"));
                Assert.Equal(-1, TM_Util.toInt("", -1));
            }
            finally
            {
                File.Delete(percorso);
            }
        }
    }
}
