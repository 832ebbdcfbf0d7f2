// Stands in for the Secs4Net library: only the message and item model that
// SecsSerialData needs to show a SECS-I block as SML.
using System.Collections.Generic;

namespace Secs4Net
{
    /// <summary>
    /// SECS-II item format codes (the top six bits of the format byte)
    /// </summary>
    public enum SecsFormat : byte
    {
        List = 0x00,
        Binary = 0x08,
        Boolean = 0x09,
        ASCII = 0x10,
        JIS8 = 0x11,
        I8 = 0x18,
        I1 = 0x19,
        I2 = 0x1A,
        I4 = 0x1C,
        F8 = 0x20,
        F4 = 0x24,
        U8 = 0x28,
        U1 = 0x29,
        U2 = 0x2A,
        U4 = 0x2C
    }

    /// <summary>
    /// One SECS-II item: a list of items, or the raw value bytes of any other format
    /// </summary>
    public sealed class Item
    {
        public SecsFormat Format { get; }
        /// <summary>
        /// Number of items a list declares, which is more than Items holds when the body ended early
        /// </summary>
        public int Count { get; }
        public List<Item> Items { get; } = new List<Item>();
        public byte[] Value { get; }

        public Item(SecsFormat format, int count, byte[] value)
        {
            Format = format;
            Count = count;
            Value = value;
        }
    }

    /// <summary>
    /// A SECS message: stream, function, W-bit and the whole items of its body
    /// </summary>
    public sealed class SecsMessage
    {
        public byte S { get; }
        public byte F { get; }
        public bool ReplyExpected { get; }
        public List<Item> Items { get; } = new List<Item>();

        public SecsMessage(byte s, byte f, bool replyExpected)
        {
            S = s;
            F = f;
            ReplyExpected = replyExpected;
        }
    }
}
