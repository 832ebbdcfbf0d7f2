using System;
using System.Text;

namespace AlvaVik.Object
{
    /// <summary>
    /// Describe a Secs raw data, parse it into stutured data
    /// </summary>
    public class SecsSerialData
    {
        /// <summary>
        /// Raw data in byte format
        /// </summary>
        public byte[] Data = new byte[300];
        /// <summary>
        /// Data length
        /// </summary>
        public int DataLength = 0;
        /// <summary>
        /// Message ID
        /// </summary>
        public byte Id = 0;
        /// <summary>
        /// Stream ID
        /// </summary>
        public byte Stream = 0;
        /// <summary>
        /// Host or important message
        /// </summary>
        public byte ReceivedWbit = 0;
        /// <summary>
        /// Function No
        /// </summary>
        public byte Function = 0;
        /// <summary>
        /// Block 0
        /// </summary>
        public byte Block0 = 0;
        /// <summary>
        /// Block 1
        /// </summary>
        public byte Block1 = 0;
        /// <summary>
        /// System byte 1
        /// </summary>
        public byte SystemByte1 = 0;
        /// <summary>
        /// System byte 2
        /// </summary>
        public byte SystemByte2 = 0;
        /// <summary>
        /// System byte 3
        /// </summary>
        public byte SystemByte3 = 0;
        /// <summary>
        /// System byte 4
        /// </summary>
        public byte SystemByte4 = 0;
        /// <summary>
        /// Check bytes
        /// </summary>
        public int CheckSum = 0;

        /// <summary>
        /// Human readable string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return String.Format("S{0}F{1}", this.Stream, this.Function);
        }
        /// <summary>
        /// Convert raw data to human readable string (hex code)
        /// </summary>
        /// <returns></returns>
        public string RawDataInHexToString()
        {
            StringBuilder sb = new StringBuilder();
            if (this.DataLength > this.Data.Length)
                this.DataLength = Data.Length;
            int i = 0;
            String hexLine = "";
            String textLine = "";

            while (i < this.DataLength)
            {
                // Each byte takes three characters ("xx "), which the padding below relies on.
                hexLine = hexLine + String.Format("{0:x2} ", (0xff & Data[i]));
                // Printable range for the text column; everything else prints as '.'.
                if (Data[i] >= 0x20 && Data[i] <= 0x7f)
                    textLine = textLine + Convert.ToChar(Data[i]);
                else
                    textLine = textLine + ".";
                i++;
                // A line is flushed every 8 bytes.
                if ((i & 7) == 0)
                {
                    hexLine = hexLine + " ";
                    sb.Append(hexLine);
                    if (textLine.Length > 8) textLine = textLine + textLine.Length;
                    sb.AppendLine(textLine);
                    hexLine = "";
                    textLine = "";
                }
            }
            if (i % 8 > 0)	// number of bytes printed is not a multiple of 8
            {
                // Pads the missing bytes in the hex column, 3 characters each, so a partial last
                // line lines up. Example: 5 bytes leaves 3, so 9 pad positions.
                int j = 3 * (8 - (i & 7));
                i = 0;	// start at the beginning
                while (i < j - 1)
                {
                    hexLine = hexLine + "-";	// fill space at the end
                    i++;
                }
                hexLine = hexLine + "  ";
            }

            sb.Append(hexLine);
            sb.Append(textLine);
            return sb.ToString();
        }
        /// <summary>
        /// parser raw data into structured secs data
        /// </summary>
        /// <param name="RawData">raw data byte array</param>
        /// <returns>Parser result</returns>
        public bool Parse(byte[] RawData)
        {
            if (RawData == null)
                return false;
            if (RawData.Length < 11)
                return false;
            // Total block size: length byte + counted bytes + 2 checksum bytes.
            int len = RawData[0] + 3;
            // Must fit in the 300-byte Data array and in the source array.
            if (len >= Data.Length || len > RawData.Length)
                return false;
            System.Array.Copy(RawData, this.Data, len);
            this.DataLength = len;
            this.Id = RawData[2];
            // The top bit of the stream byte is the W-bit; the low 7 bits are the stream number.
            this.Stream = (byte)(RawData[3] % 128);
            this.ReceivedWbit = (byte)(RawData[3] & 128);
            this.Function = RawData[4];
            this.SystemByte1 = RawData[7];
            this.SystemByte2 = RawData[8];
            this.SystemByte3 = RawData[9];
            this.SystemByte4 = RawData[10];
            // Unlike the receive check, this reads the checksum low byte first.
            this.CheckSum = RawData[len - 2] + (RawData[len - 1] * 256);
            return true;
        }
        /// <summary>
        /// Convert DATA bytes to Sml Helper's message format. into HSMS protocol layer
        /// </summary>
        /// <returns></returns>
        public Secs4Net.SecsMessage ToSML()
        {
            return Secs4Net.SecsMessageExtenstion.ToSecsMessage(this.Data);
        }
        /// <summary>
        /// Return SECS-II Sml string
        /// </summary>
        /// <returns></returns>
        public string ToSecsString()
        {
            return Secs4Net.SecsMessageExtenstion.ToSML(Secs4Net.SecsMessageExtenstion.ToSecsMessage(this.Data));
        }
        /// <summary>
        /// Retunrn system bytes as string
        /// </summary>
        /// <returns></returns>
        public string ToStringForSystemByte()
        {
            return String.Format("{0}", ((uint)this.SystemByte1 << 24) + ((uint)this.SystemByte2 << 16) + ((uint)this.SystemByte3 << 8) + this.SystemByte4);
        }
    }
}
