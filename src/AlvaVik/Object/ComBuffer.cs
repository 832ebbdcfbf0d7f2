using System;
using System.Text;

namespace AlvaVik.Object
{
    /// <summary>
    /// COM port buffer using for Raw mode 
    /// note that this buffer handles single char record only
    /// </summary>
    public class ComBuffer
    {
        /// <summary>
        /// Head char is a marker for a sucessfully received character
        /// </summary>
        public int Head;
        /// <summary>
        /// Tail character is a marker for sucessfully handled character
        /// </summary>
        public int Tail;
        /// <summary>
        /// Max Rx buffer size
        /// </summary>
        public const int MAX_RX_BUFFER = 2048;
        /// <summary>
        /// Buffer container
        /// </summary>
        public byte[] buffer = new byte[MAX_RX_BUFFER];
        /// <summary>
        /// Internal size of receive buffer
        /// </summary>
        public int buffer_size { get { return this.buffer.Length; } }
        /// <summary>
        /// Ready for numeric conversion flag
        /// </summary>
        public bool ReadyForAtof;
        /// <summary>
        /// Add single raw data to this buffer
        /// </summary>
        /// <param name="rawByte"></param>
        public void AddByteToBuffer(byte rawByte)
        {
            buffer[Head] = rawByte;
            Head++;
            // The mask wrap needs MAX_RX_BUFFER to be a power of two. There is no full check, so
            // Head can pass Tail and the unread bytes are lost as if the ring were empty.
            Head = Head & (MAX_RX_BUFFER - 1);
        }
        /// <summary>
        /// Add string to the buffer
        /// </summary>
        /// <param name="sz"></param>
        public void AddStringToBuffer(string sz)
        {
            // Characters outside ASCII are encoded as '?'.
            byte[] chars = Encoding.ASCII.GetBytes(sz);
            for (int i = 0; i < chars.Length; i++)
            {
                AddByteToBuffer(chars[i]);
            }
        }
    }
}
