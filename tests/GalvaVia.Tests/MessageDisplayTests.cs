/*
 * Checks that SecsSerialData decodes a SECS-I block and that Mainform shows it as timestamped,
 * direction-prefixed SML lines or as hex. It also checks that Parse refuses blocks of the wrong
 * size. The assembly attribute turns off parallel runs, because tests share Settings.Default, the
 * thread culture and the serial ports.
 */
using System.Linq;
using AlvaVik.Object;
using GalvaVia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalvaVia.Tests
{
    public class MessageDisplayTests
    {
        // S1F3 W with the body <L [2] <U4 1> <A "ABC">>, as the block arrives with its checksum.
        public static readonly byte[] S1F3Block =
        {
            0x17, 0x00, 0x01, 0x81, 0x03, 0x80, 0x01, 0x00, 0x00, 0x00, 0x07, 0x01, 0x02,
            0xb1, 0x04, 0x00, 0x00, 0x00, 0x01, 0x41, 0x03, 0x41, 0x42, 0x43, 0x02, 0xd0
        };

        [Fact]
        public void ReceivedBlockIsShownAsPrefixedSmlLines()
        {
            var data = new SecsSerialData();
            Assert.True(data.Parse(S1F3Block));
            Assert.Equal("7", data.ToStringForSystemByte());
            using (var form = new Mainform())
            {
                // The trailing newline is trimmed so that Split does not add an empty last
                // element. Each line is then cut after " TOOL -> ", which is 9 characters.
                var lines = form.ToStringTimeDirection(data, "TOOL", "->", false).TrimEnd('\n').Split('\n');
                Assert.Equal(new[] { "", "S1F3 W", "<L [2]", "  <U4 1>", "  <A \"ABC\">", ">", "." },
                    lines.Select(l => l.Substring(l.IndexOf(" TOOL -> ") + 9)));
                Assert.All(lines, l => Assert.Matches(@"^\d\d/\d\d/\d{4} \d\d:\d\d:\d\d TOOL -> ", l));

                // With true the raw bytes are shown as lower-case hex pairs, with the SML lines
                // after them.
                var hex = form.ToStringTimeDirection(data, "TOOL", "->", true);
                Assert.Contains("TOOL -> 17 00 01 81 03 80 01 00  ", hex);
                Assert.Contains("TOOL -> 02 d0 ", hex);
                Assert.Contains("TOOL -> S1F3 W\n", hex);
            }
        }

        [Fact]
        public void ParseRefusesShortAndOverrunningBlocks()
        {
            var data = new SecsSerialData();
            // The length byte says 10, but the array holds only 10 bytes in all, with no room for
            // the length, body and checksum.
            Assert.False(data.Parse(new byte[] { 0x0a, 0, 1, 1, 1, 0, 0, 0, 0, 0 }));
            // These are the first 20 of the 26 bytes that length 23, plus the length byte and 2
            // checksum bytes, call for.
            Assert.False(data.Parse(S1F3Block.Take(20).ToArray()));
        }
    }
}
