using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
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
        private const byte ENQ = 5, EOT = 4, ACK = 6, NAK = 0x15;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "galvavia-" + Guid.NewGuid().ToString("N"));
        private readonly SerialPort tool = OpenFarEnd("/dev/ttyUSB11"), gen = OpenFarEnd("/dev/ttyUSB21");
        private readonly Mainform form;

        public RelayTests()
        {
            Directory.CreateDirectory(folder);
            var settings = Settings.Default;
            settings.SecsCom = "/dev/ttyUSB10";
            settings.GenCom = "/dev/ttyUSB20";
            settings.SecsAutoConnect = settings.GenAutoConnect = settings.AutoStartLog = true;
            settings.LastSaveFolder = folder;
            form = new Mainform();
            form.Show();
        }

        public void Dispose()
        {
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
            port.DiscardInBuffer();
            return port;
        }

        /// <summary>
        /// Reads up to count bytes within the time given, pumping the UI meanwhile, since AddLog
        /// invokes onto this thread.
        /// </summary>
        internal static byte[] Read(SerialPort port, int count, int milliseconds = 5000)
        {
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
            var block = (byte[])MessageDisplayTests.S1F3Block.Clone();
            block[block.Length - 1]++;
            Write(tool, ENQ);
            Assert.Equal(new[] { EOT }, Read(tool, 1));
            Write(tool, block);
            Assert.Equal(new[] { NAK }, Read(tool, 1));
            Assert.Contains("ERROR-SECS: Rcv Cksum Err\n", WaitForLog("Rcv Cksum Err"));
            Assert.Empty(Read(gen, 1, 1000));
        }
    }

    public class SerialLineTests
    {
        [Fact]
        public void ConnectingToMissingPortFailsAndKeepsConnectButton()
        {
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
                string line = null;
                int pings = 0;
                raw.OnReceivedData += (s, e) => line = raw.LastParsedCommand;
                raw.OnRequestPing += (s, e) => pings++;
                Assert.True(raw.Open("/dev/ttyUSB10", ""));
                Assert.Equal(9600, raw.Baud);

                far.Write("HELLO\r\n");
                far.Write(new byte[] { 7 }, 0, 1);
                var clock = Stopwatch.StartNew();
                while ((line == null || pings == 0) && clock.ElapsedMilliseconds < 5000)
                    Thread.Sleep(10);
                Assert.Equal("HELLO\r\n", line);
                Assert.Equal(1, pings);

                Assert.True(raw.Write(new byte[] { 1, 2, 3, 0x41 }, 1, 3));
                Assert.Equal(new byte[] { 2, 3, 0x41 }, RelayTests.Read(far, 3));
            }
        }
    }
}
