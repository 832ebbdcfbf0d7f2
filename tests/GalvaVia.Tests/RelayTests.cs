/*
 * Runs Mainform against real serial lines. Auto-connect opens both of its ports, and the test
 * plays the far ends. Relay drives the SECS-I handshake on one side and expects the program to
 * repeat the same block on the other side and log it as SML. SerialLineTests checks, without the
 * form, that a missing port fails, that raw mode splits lines and handles pings, and that a queued
 * SECS block is processed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AlvaVik.Controls;
using AlvaVik.Object;
using GalvaVia.Properties;
using Xunit;

namespace GalvaVia.Tests
{
    /// <summary>
    /// Runs over the socat lines of stubs/serial/ports.sh: the program holds /dev/ttyUSB10 and
    /// /dev/ttyUSB20, the test plays the tool on /dev/ttyUSB11 and the generator on /dev/ttyUSB21.
    /// </summary>
    public class RelayTests : IDisposable
    {
        /// <summary>
        /// SECS-I line-control bytes used in the handshake.
        /// </summary>
        private const byte ENQ = 5, EOT = 4, ACK = 6, NAK = 0x15;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "galvavia-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so both far ends are open before
        /// Mainform connects.
        /// </summary>
        private readonly SerialPort tool = OpenFarEnd("/dev/ttyUSB11"), gen = OpenFarEnd("/dev/ttyUSB21");
        private readonly Mainform form;

        public RelayTests()
        {
            Directory.CreateDirectory(folder);
            var settings = Settings.Default;
            settings.SecsCom = "/dev/ttyUSB10";
            settings.GenCom = "/dev/ttyUSB20";
            // With all three set, building and showing the form opens both ports and starts the
            // log without any clicks.
            settings.SecsAutoConnect = settings.GenAutoConnect = settings.AutoStartLog = true;
            settings.LastSaveFolder = folder;
            form = new Mainform();
            form.Show();
        }

        public void Dispose()
        {
            // The ports are closed before the form is disposed. Reset then returns every setting
            // to its default for the next test.
            form.serialComObjectSecs.Close();
            form.serialComObjectGen.Close();
            form.Dispose();
            tool.Close();
            gen.Close();
            Settings.Default.Reset();
            Directory.Delete(folder, true);
        }

        internal static SerialPort OpenFarEnd(string name)
        {
            var port = new SerialPort(name, 9600);
            port.Open();
            // Drops bytes left in the far end's buffer by an earlier test.
            port.DiscardInBuffer();
            return port;
        }

        /// <summary>
        /// Reads up to count bytes within the time given, pumping the UI meanwhile, since AddLog
        /// invokes onto this thread.
        /// </summary>
        internal static byte[] Read(SerialPort port, int count, int milliseconds = 5000)
        {
            // Gives back fewer bytes, or none, when the time runs out, so a failing Assert.Equal
            // shows what did arrive. An empty result is also how test 736 proves nothing was
            // relayed.
            var bytes = new List<byte>();
            var clock = Stopwatch.StartNew();
            while (bytes.Count < count && clock.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                if (port.BytesToRead > 0)
                    bytes.Add((byte)port.ReadByte());
                else
                    Thread.Sleep(10);
            }
            return bytes.ToArray();
        }

        private static void Write(SerialPort port, params byte[] bytes)
        {
            port.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Reopens the file on every round with FileShare.ReadWrite, so it can be read while the
        /// program holds it for writing. The last text read is returned even when it lacks the
        /// search text, so the caller's assert reports it.
        /// </summary>
        private string WaitForLog(string text)
        {
            string file = LogTests.TodayLogFile(folder);
            string log = "";
            var clock = Stopwatch.StartNew();
            while (!log.Contains(text) && clock.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
                if (File.Exists(file))
                    using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                        log = reader.ReadToEnd();
            }
            return log;
        }

        private void Relay(SerialPort from, SerialPort to, byte[] block)
        {
            // The sender side sends ENQ, gets EOT, sends the block and gets ACK. Then the program
            // sends ENQ to the other side, the test answers EOT, the identical block arrives, and
            // the test acknowledges it.
            Write(from, ENQ);
            Assert.Equal(new[] { EOT }, Read(from, 1));
            Write(from, block);
            Assert.Equal(new[] { ACK }, Read(from, 1));

            Assert.Equal(new[] { ENQ }, Read(to, 1));
            Write(to, EOT);
            Assert.Equal(block, Read(to, block.Length));
            Write(to, ACK);
        }

        [Fact]
        public void ToolBlockIsRelayedToGeneratorAndLogged()
        {
            Relay(tool, gen, MessageDisplayTests.S1F3Block);
            Assert.Contains(" TOOL ->   <A \"ABC\">\n", WaitForLog(" TOOL -> S1F3 W\n"));

            // A full block, 254 counted bytes, as every block but the last of a long message.
            var block = new byte[257];
            // 257 bytes are the length byte, 254 counted bytes and 2 checksum bytes. The sum of
            // bytes 1..254 is 254*255/2 = 32385 = 0x7E81, so block[255] = 0x7E and block[256] =
            // 0x81, high byte first.
            block[0] = 254;
            for (int i = 1; i < 255; i++)
                block[i] = (byte)i;
            int sum = block.Skip(1).Take(254).Sum(b => b);
            block[255] = (byte)(sum >> 8);
            block[256] = (byte)sum;
            Relay(tool, gen, block);
        }

        [Fact]
        public void GeneratorBlockIsRelayedToToolAndLogged()
        {
            Relay(gen, tool, MessageDisplayTests.S1F3Block);
            Assert.Contains(" GENERATOR <- <L [2]\n", WaitForLog(" GENERATOR <- S1F3 W\n"));
        }

        [Fact]
        public void BlockWithWrongChecksumIsRefusedAndNotRelayed()
        {
            // The static block is cloned so that later tests still see the correct checksum, and
            // only the low checksum byte is changed.
            var block = (byte[])MessageDisplayTests.S1F3Block.Clone();
            block[block.Length - 1]++;
            Write(tool, ENQ);
            Assert.Equal(new[] { EOT }, Read(tool, 1));
            Write(tool, block);
            Assert.Equal(new[] { NAK }, Read(tool, 1));
            Assert.Contains("ERROR-SECS: Rcv Cksum Err\n", WaitForLog("Rcv Cksum Err"));
            // Waiting a full second with nothing on the generator line shows the refused block was
            // not passed on.
            Assert.Empty(Read(gen, 1, 1000));
        }
    }

    public class SerialLineTests
    {
        [Fact]
        public void ConnectingToMissingPortFailsAndKeepsConnectButton()
        {
            // A port name with no device behind it, with auto-connect on, so constructing the form
            // tries to open it. Reload in finally drops these unsaved changes.
            Settings.Default.SecsCom = "/dev/ttyUSB99";
            Settings.Default.SecsAutoConnect = true;
            try
            {
                using (var form = new Mainform())
                {
                    Assert.Contains("connected failed.", LogTests.Text(form));
                    var button = form.Controls.OfType<GroupBox>().SelectMany(g => g.Controls.OfType<ColorButton>())
                        .Single(b => b.Name == "btnSecsConnect");
                    Assert.Equal("Connect", button.Text);
                }
            }
            finally
            {
                Settings.Default.Reload();
            }
        }

        [Fact]
        public void RawModeReadsLinesAndPingsAndWrites()
        {
            using (var raw = new SerialObject())
            using (var far = RelayTests.OpenFarEnd("/dev/ttyUSB11"))
            {
                var lines = new List<string>();
                int pings = 0;
                // The handler adds lines under a lock. The received helper waits up to 5 s for the
                // count and reports whether it was reached exactly.
                raw.OnReceivedData += (s, e) => { lock (lines) lines.Add(raw.LastParsedCommand); };
                raw.OnRequestPing += (s, e) => pings++;
                Func<int, bool> received = count =>
                {
                    var clock = Stopwatch.StartNew();
                    while (lines.Count < count && clock.ElapsedMilliseconds < 5000)
                        Thread.Sleep(10);
                    return lines.Count == count;
                };
                // The empty second argument leaves the baud at 9600, as the next assert checks.
                Assert.True(raw.Open("/dev/ttyUSB10", ""));
                Assert.Equal(9600, raw.Baud);

                // CR LF, CR alone and LF each end a line; an urgent line (after 0x09) arriving amid
                // a normal one is queued on its own and leaves the normal one whole.
                far.Write("HELLO\r\n");
                // Byte 7 is expected to raise OnRequestPing once and add no line.
                far.Write(new byte[] { 7 }, 0, 1);
                far.Write("ONE\rAB");
                // "HELLO\r" and "ONE\r" are complete. "AB" waits for its terminator.
                Assert.True(received(2));
                far.Write("\tURG\n");
                Assert.True(received(3));
                far.Write("CD\n");
                Assert.True(received(4));
                // Each line keeps its terminator, and for CR LF only the CR is kept.
                Assert.Equal(new[] { "HELLO\r", "ONE\r", "URG\n", "ABCD\n" }, lines);
                Assert.Equal(1, pings);

                // A string goes out after the bytes queued before it, more than one tick's worth.
                Assert.True(raw.Write(Encoding.ASCII.GetBytes("0123456789AB"), 1, 11));
                Assert.True(raw.Write("CD"));
                Assert.Equal("123456789ABCD", Encoding.ASCII.GetString(RelayTests.Read(far, 13)));
            }
        }

        [Fact]
        public void QueuedReceivedBlockIsProcessedWhileNoneWaits()
        {
            using (var secs = new SecsSerialObject())
            {
                string processed = null;
                secs.ProcessReceivedMessage = () => processed = secs.LastMessageReceived.ToString();
                // The block is queued by hand. Slot 0 holds its length, the block follows from
                // index 1, and pointer 1 is moved so that the queue no longer looks empty.
                secs.secsReceiveQue[0] = (byte)MessageDisplayTests.S1F3Block.Length;
                MessageDisplayTests.S1F3Block.CopyTo(secs.secsReceiveQue, 1);
                secs.secsReceiveQuePointer1 = 1;
                secs.TestForIncomingMessages();
                var clock = Stopwatch.StartNew();
                // The callback is awaited for up to 2 s. ToString of the decoded message is
                // expected to be "S1F3", without the W.
                while (processed == null && clock.ElapsedMilliseconds < 2000)
                    Thread.Sleep(10);
                Assert.Equal("S1F3", processed);
            }
        }
    }
}
