// Stands in for the Secs4Net library: reads a SECS-I block into a SecsMessage
// and writes a SecsMessage as SML text.
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Secs4Net
{
    public static class SecsMessageExtenstion
    {
        /// <summary>
        /// Reads a SECS-I block: block[0] is the length of header and body, block[1..10] the
        /// header and block[11..length] the SECS-II body. Bytes after the length are ignored, and
        /// a body that ends inside an item keeps only the whole items before it.
        /// </summary>
        public static SecsMessage ToSecsMessage(this byte[] block)
        {
            var message = new SecsMessage((byte)(block[3] & 0x7F), block[4], (block[3] & 0x80) != 0);
            int end = Math.Min(block[0] + 1, block.Length);
            int pos = 11;
            while (pos < end)
            {
                bool whole = ReadItem(block, ref pos, end, out Item item);
                if (item != null)
                    message.Items.Add(item);
                if (!whole)
                    break;
            }
            return message;
        }

        /// <summary>
        /// Reads one item at pos; false when the item is not whole or its format is unknown. A list
        /// cut short is still returned with its whole children, and false stops the reading.
        /// </summary>
        private static bool ReadItem(byte[] block, ref int pos, int end, out Item item)
        {
            item = null;
            byte formatByte = block[pos];
            var format = (SecsFormat)(formatByte >> 2);
            int lengthBytes = formatByte & 3;
            if (lengthBytes == 0 || !Enum.IsDefined(typeof(SecsFormat), format) || pos + 1 + lengthBytes > end)
                return false;
            int length = 0;
            for (int i = 1; i <= lengthBytes; i++)
                length = (length << 8) | block[pos + i];
            pos += 1 + lengthBytes;
            if (format == SecsFormat.List)
            {
                item = new Item(format, length, null);
                for (int i = 0; i < length; i++)
                {
                    if (pos >= end)
                        return false;
                    bool whole = ReadItem(block, ref pos, end, out Item child);
                    if (child != null)
                        item.Items.Add(child);
                    if (!whole)
                        return false;
                }
                return true;
            }
            if (pos + length > end)
                return false;
            var value = new byte[length];
            Array.Copy(block, pos, value, 0, length);
            pos += length;
            item = new Item(format, 0, value);
            return true;
        }

        /// <summary>
        /// SML text of the message, lines joined with "\n" and ended by a "." line
        /// </summary>
        public static string ToSML(this SecsMessage message)
        {
            var sb = new StringBuilder();
            sb.Append("S" + message.S + "F" + message.F + (message.ReplyExpected ? " W" : "") + "\n");
            foreach (var item in message.Items)
                AppendItem(sb, item, "");
            sb.Append(".");
            return sb.ToString();
        }

        private static void AppendItem(StringBuilder sb, Item item, string indent)
        {
            if (item.Format == SecsFormat.List)
            {
                sb.Append(indent + "<L [" + item.Count + "]\n");
                foreach (var child in item.Items)
                    AppendItem(sb, child, indent + "  ");
                sb.Append(indent + ">\n");
                return;
            }
            string name = item.Format == SecsFormat.Binary ? "B" : item.Format == SecsFormat.ASCII ? "A"
                : item.Format == SecsFormat.JIS8 ? "J" : item.Format.ToString().ToUpperInvariant();
            string value = FormatValue(item);
            sb.Append(indent + "<" + name + (value.Length > 0 ? " " + value : "") + ">\n");
        }

        private static string FormatValue(Item item)
        {
            byte[] v = item.Value;
            switch (item.Format)
            {
                case SecsFormat.ASCII:
                case SecsFormat.JIS8:
                    return v.Length == 0 ? "" : "\"" + new string(v.Select(b => (char)b).ToArray()) + "\"";
                case SecsFormat.Binary:
                    return string.Join(" ", v.Select(b => "0x" + b.ToString("X2")));
                case SecsFormat.Boolean:
                    return string.Join(" ", v.Select(b => b != 0 ? "True" : "False"));
            }
            int size = item.Format == SecsFormat.I1 || item.Format == SecsFormat.U1 ? 1
                : item.Format == SecsFormat.I2 || item.Format == SecsFormat.U2 ? 2
                : item.Format == SecsFormat.I4 || item.Format == SecsFormat.U4 || item.Format == SecsFormat.F4 ? 4 : 8;
            var values = new string[v.Length / size];
            for (int i = 0; i < values.Length; i++)
            {
                var bytes = new byte[size];
                Array.Copy(v, i * size, bytes, 0, size);
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(bytes);
                values[i] = ToNumber(item.Format, bytes);
            }
            return string.Join(" ", values);
        }

        private static string ToNumber(SecsFormat format, byte[] b)
        {
            var c = CultureInfo.InvariantCulture;
            switch (format)
            {
                case SecsFormat.I1: return ((sbyte)b[0]).ToString(c);
                case SecsFormat.U1: return b[0].ToString(c);
                case SecsFormat.I2: return BitConverter.ToInt16(b, 0).ToString(c);
                case SecsFormat.U2: return BitConverter.ToUInt16(b, 0).ToString(c);
                case SecsFormat.I4: return BitConverter.ToInt32(b, 0).ToString(c);
                case SecsFormat.U4: return BitConverter.ToUInt32(b, 0).ToString(c);
                case SecsFormat.F4: return BitConverter.ToSingle(b, 0).ToString(c);
                case SecsFormat.I8: return BitConverter.ToInt64(b, 0).ToString(c);
                case SecsFormat.U8: return BitConverter.ToUInt64(b, 0).ToString(c);
                default: return BitConverter.ToDouble(b, 0).ToString(c);
            }
        }
    }
}
