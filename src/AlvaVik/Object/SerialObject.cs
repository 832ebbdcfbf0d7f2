using System;
using System.IO.Ports;

namespace AlvaVik.Object
{
    /// <summary>
    /// Raw serial data container and Raw serial communication protocol handler
    /// </summary>
    public class SerialObject : System.IDisposable
    {
        /// <summary>
        /// Event for Serial messgae received (Parsed)
        /// </summary>
        public event SerialEvent OnReceivedData;
        /// <summary>
        /// Event for ping is requested by equipment
        /// </summary>
        public event SerialEvent OnRequestPing;
        /// <summary>
        /// Event for log is occuriing
        /// </summary>
        public delegate void LogDelegate(LOGTYPE type, LOGSESSION session, DIRECTION dir, string log);
        /// <summary>
        /// Event for complicated event
        /// </summary>
        public delegate void LogFileDelegate(LOGTYPE type, LOGSESSION session, DIRECTION dir, string log, byte[] data, int dataLength);
        /// <summary>
        /// Event for Raw data received
        /// </summary>
        public delegate void MessageReceivedDelegate(byte[] data, int dataSize);
        /// <summary>
        /// Simple Delegate
        /// </summary>
        public delegate void SimpleDelegate();
        /// <summary>
        /// Max characters read in one timer slice
        /// </summary>
        public static int MAX_CHARS_TO_READ_ON_ONE_SLICE = 10;
        /// <summary>
        /// Max raw data buffer size
        /// </summary>
        public static int MAX_BUFFER_SIZE = 4096;
        /// <summary>
        /// Control characters
        /// </summary>
        public const byte EOL = 13;

        /// <summary>
        /// Control character
        /// </summary>
        public const byte ACK = 6;
        /// <summary>
        /// Control character
        /// </summary>
        public const byte Ping = 7;

        /// <summary>
        /// Contorl character
        /// </summary>
        public const byte NAK = 21;

        /// <summary>
        /// Control characters
        /// </summary>
        public const byte EOT = 4;

        /// <summary>
        /// Control characters
        /// </summary>
        public const byte ENQ = 5;
        /// <summary>
        /// End of Transmission string
        /// </summary>
        public string Eot = Convert.ToChar(EOT).ToString();
        /// <summary>
        /// Enqury string
        /// </summary>
        public string Enq = Convert.ToChar(ENQ).ToString();
        /// <summary>
        /// NAK string
        /// </summary>
        public string Nak = Convert.ToChar(NAK).ToString();
        /// <summary>
        /// ACK string
        /// </summary>
        public string Ack = Convert.ToChar(ACK).ToString();
        /// <summary>
        /// .Net Framework Serial COM port
        /// </summary>
        public SerialPort serialPort = new SerialPort();
        /// <summary>
        /// Simple messege flag
        /// </summary>
        public int SimpleMessageWaiting;
        /// <summary>
        /// MAx command size
        /// </summary>
        private const int cmdMaxSize = 256;
        /// <summary>
        /// Max command queue size
        /// </summary>
        private const int cmdQueSize = 256;
        /// <summary>
        /// Receive raw data size
        /// </summary>
        public int ReceiveRawDataSize = 0;

        /// <summary>
        /// A timer to receive COM raw data in urgent requirement
        /// </summary>
        public System.Threading.Timer timerRxMsg = null;
        /// <summary>
        /// A timer to tranmit COM raw data in urgent requirement
        /// </summary>
        public System.Threading.Timer timerTxMsg = null;
        /// <summary>
        /// A timer to parser Coma data
        /// </summary>
        public System.Threading.Timer timerParser = null;

        private int cmdQueInIndex = 1;
        private int cmdQueOutIndex = 1;

        /// <summary>
        /// Receive Raw data container
        /// </summary>
        public byte[] ReceiveRawData = new byte[MAX_BUFFER_SIZE];
        /// <summary>
        /// Command container
        /// </summary>
        public string[] cmdQue = new string[cmdQueSize];
        /// <summary>
        /// Rx buffer transmit buffer and rx urgent buffer
        /// </summary>
        public ComBuffer RxBuffer = new ComBuffer(), RxUrgentBuffer = new ComBuffer(), TxBuffer = new ComBuffer();

        private bool UrgentFlag = false;
        /// <summary>
        /// Serial port communication Type
        /// </summary>
        public SERIAL_TYPE Type;
        /// <summary>
        /// Read Flag
        /// </summary>
        public bool ReadFlag;
        /// <summary>
        /// Write Flag
        /// </summary>
        public bool WriteFlag;
        /// <summary>
        /// Received string
        /// </summary>
        public String ReceivedString { get; private set; }
        /// <summary>
        /// Last Parsed command
        /// </summary>
        public string LastParsedCommand = "";
        /// <summary>
        /// Parsed command collection
        /// </summary>
        private string parsedCommandString = "";
        /// <summary>
        /// Urgent command collection, built apart from the normal one
        /// </summary>
        private string parsedUrgentCommandString = "";
        /// <summary>
        /// Parsed flag
        /// </summary>
        public bool ParsedFlag;
        /// <summary>
        /// Total number of RxData
        /// </summary>
        public int TotalRx;
        /// <summary>
        /// Total number of TxData
        /// </summary>
        public int TotalTx;
        /// <summary>
        /// Total number of ACK
        /// </summary>
        public int TotalAck;
        /// <summary>
        /// Serial Port's port number
        /// </summary>
        public String Port { get { return this.serialPort.PortName; } }
        /// <summary>
        /// Serial Port's baud rate
        /// </summary>
        public int Baud { get { return this.serialPort.BaudRate; } }
        /// <summary>
        /// Serial Port's open state
        /// </summary>
        public bool IsOpen { get { return serialPort.IsOpen; } }

        public SerialObject()
        {
            serialPort.DataBits = 8;
            serialPort.Parity = Parity.None;
            serialPort.StopBits = StopBits.One;
            serialPort.Handshake = Handshake.None;

            // The Rx and Tx timers run every 10 ms on thread-pool threads, and parsing runs every
            // 100 ms; all three share the buffers without locks.
            timerRxMsg = new System.Threading.Timer(new System.Threading.TimerCallback(timerRawDataRxCallback), null, 0, 10);
            timerTxMsg = new System.Threading.Timer(new System.Threading.TimerCallback(timerRawDataTxCallback), null, 0, 10);
            timerParser = new System.Threading.Timer(new System.Threading.TimerCallback(timerSequenceCallback), null, 0, 100);
        }

        #region COMPORT
        /// <summary>
        /// Event handler for RX
        /// </summary>
        /// <param name="state"></param>
        public void timerRawDataRxCallback(object state)
        {
            try
            {
                if (!serialPort.IsOpen)
                    return;

                // While an urgent sequence is open (after 0x09), bytes go to RxUrgentBuffer
                // instead of RxBuffer.
                ComBuffer workingBuffer = UrgentFlag ? RxUrgentBuffer : RxBuffer;

                // At most MAX_CHARS_TO_READ_ON_ONE_SLICE bytes per tick, so a fast burst is
                // drained over several ticks.
                for (int i = 0; i < MAX_CHARS_TO_READ_ON_ONE_SLICE; i++)
                {
                    if (serialPort.BytesToRead == 0)
                        break;
                    byte c = (byte)serialPort.ReadByte();
                    ReadFlag = true;
                    this.TotalRx++;

                    // SECS mode keeps every byte, control characters included, because the
                    // handshake and binary blocks need them.
                    if (this.Type == SERIAL_TYPE.SERIAL_SECS)
                    {
                        workingBuffer.AddByteToBuffer(c);
                    }
                    else
                    {
                        // In text mode bytes above 0x19 are data; control bytes are mostly
                        // dropped.
                        if (c > 0x19)
                        {
                            workingBuffer.AddByteToBuffer(c);
                            continue;
                        }
                        switch (c)
                        {
                            case 0x00:
                                break;	// just ignore these bytes
                            case 0x01:
                                break;
                            case 0x02:
                                break;
                            case 0x03:
                                break;
                            case EOT:
                                break;
                            case ENQ:
                                break;
                            case 0x0E:
                                break;
                            case 0x0F:
                                break;
                            case 0x10:
                                break;
                            case 0x11:
                                break;
                            case ACK:
                                this.TotalAck++;
                                break;
                            case Ping:
                                if (this.OnRequestPing != null)
                                    OnRequestPing(this, new EventArgs());
                                break;
                            case 0x09:
                                this.UrgentFlag = true;
                                // The bytes after the marker in this tick are urgent too.
                                workingBuffer = RxUrgentBuffer;
                                break;
                            case 0x0a:
                            case EOL:
                                workingBuffer.AddByteToBuffer(c);
                                this.UrgentFlag = false;
                                // A line end leaves urgent mode and ends this tick even if more
                                // bytes are waiting.
                                return;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Event handler for TX
        /// </summary>
        /// <param name="state"></param>
        public void timerRawDataTxCallback(object state)
        {
            try
            {
                if (!serialPort.IsOpen)
                    return;

                for (int i = 0; i < MAX_CHARS_TO_READ_ON_ONE_SLICE; i++)
                {
                    if (TxBuffer.Head == TxBuffer.Tail)
                        break;
                    WriteFlag = true;
                    serialPort.Write(new byte[] { TxBuffer.buffer[TxBuffer.Tail] }, 0, 1);
                    this.TotalTx++;
                    TxBuffer.Tail++;
                    // The mask wrap is only valid while buffer_size is a power of two.
                    TxBuffer.Tail &= TxBuffer.buffer_size - 1;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Returns last received char via Serial port and pulls Rx queue pointer
        /// </summary>
        /// <returns></returns>
        public byte GetLastChar()
        {
            if (RxBuffer.Head == RxBuffer.Tail)
                return 0;
            byte bReturn = RxBuffer.buffer[RxBuffer.Tail];
            RxBuffer.Tail++;
            // The mask wrap is only valid while buffer_size is a power of two.
            RxBuffer.Tail = RxBuffer.Tail & (RxBuffer.buffer_size - 1);
            return bReturn;
        }
        /// <summary>
        /// Parse received raw character one by one
        /// </summary>
        /// <param name="WorkBuff"></param>
        /// <param name="urgent"></param>
        public void ParseRxCharacters(ComBuffer WorkBuff, bool urgent = false)
        {
            // Urgent and normal lines are built apart, so an urgent line amid a normal one leaves it
            // whole.
            ref string command = ref (urgent ? ref parsedUrgentCommandString : ref parsedCommandString);
            // Consumes up to and including the first line end (CR or LF) and then stops; later bytes
            // wait for the next call.
            while (WorkBuff.Head != WorkBuff.Tail)
            {
                byte receivedChar = WorkBuff.buffer[WorkBuff.Tail];
                WorkBuff.Tail++;
                WorkBuff.Tail = WorkBuff.Tail & (WorkBuff.buffer_size - 1);
                // The LF of a CR LF pair: the CR has already ended the line.
                if (receivedChar == 0x0a && command.Length == 0 && WorkBuff.buffer[(WorkBuff.Tail - 2) & (WorkBuff.buffer_size - 1)] == EOL)
                    continue;
                command = command + Convert.ToChar(receivedChar).ToString();	// fill out the new command
                if (receivedChar == 0x0a || receivedChar == EOL)
                {
                    // Urgent lines are queued like normal ones.
                    cmdQue[cmdQueInIndex] = command;
                    cmdQueInIndex++;
                    // Slot 0 is never used; the index wraps from 255 back to 1, so at most 254
                    // lines can be pending.
                    if (cmdQueInIndex >= cmdQueSize) cmdQueInIndex = 1;
                    command = "";
                    break;
                }
            }
        }
        /// <summary>
        /// Sequence parse a command
        /// </summary>
        /// <param name="cmd"></param>
        public virtual void ParseCommand(object cmd)
        {
        }
        /// <summary>
        /// Queue a command and execute a command
        /// </summary>
        public void sequenceCommand()
        {
            LastParsedCommand = cmdQue[cmdQueOutIndex];
            if (LastParsedCommand != null)
            {
                ParseCommand(LastParsedCommand);
                if (this.OnReceivedData != null)
                    this.OnReceivedData(this, new EventArgs());
            }
            // The out index advances even when the slot was null.
            cmdQueOutIndex++;
            if (cmdQueOutIndex >= cmdQueSize)
                cmdQueOutIndex = 1;
        }
        /// <summary>
        /// Basic routine to parse raw data 
        /// </summary>
        public virtual void ProcessReceivedCharacters()
        {
            if (cmdQueInIndex != cmdQueOutIndex)
            {
                sequenceCommand();
            }
            if (RxBuffer.Head != RxBuffer.Tail)
                ParseRxCharacters(RxBuffer, false);
            if (RxUrgentBuffer.Head != RxUrgentBuffer.Tail)
                ParseRxCharacters(RxUrgentBuffer, true);
        }
        public void timerSequenceCallback(object state)
        {
            ProcessReceivedCharacters();
        }
        /// <summary>
        /// Dispose this object, release all resources depends by this object
        /// </summary>
        public void Dispose()
        {
            timerRxMsg.Dispose();
            timerTxMsg.Dispose();
            timerParser.Dispose();
            if (serialPort.IsOpen)
                serialPort.Close();
            serialPort.Dispose();
        }
        /// <summary>
        /// Close the connection
        /// </summary>
        public void Close()
        {
            serialPort.Close();
        }
        /// <summary>
        /// Open Serial connection
        /// </summary>
        /// <param name="port"></param>
        /// <param name="baud"></param>
        /// <returns>Open port result</returns>
        public bool Open(string port, string baud)
        {
            bool retVal = false;
            try
            {
                if (serialPort.IsOpen)
                    serialPort.Close();

                int parsedBaud;
                // A baud text that does not parse keeps the 9600 default.
                if (!int.TryParse(baud, out parsedBaud))
                    parsedBaud = 9600;

                serialPort.PortName = port;
                serialPort.BaudRate = parsedBaud;
                serialPort.Open();

                retVal = true;
            }
            catch (System.UnauthorizedAccessException)
            {
                retVal = false;
            }
            catch (System.Exception)
            {
                retVal = false;
            }
            return retVal;
        }
        /// <summary>
        /// Write data to Serial port as transmitted
        /// </summary>
        /// <param name="data"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public bool Write(byte[] data, int offset, int length)
        {
            if (serialPort.IsOpen)
            {
                // Bytes are only queued here; timerRawDataTxCallback sends them up to 10 per tick.
                for (int i = offset; i < offset + length; i++)
                {
                    TxBuffer.AddByteToBuffer(data[i]);
                }

                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Write single date to Serial port as transmitted
        /// </summary>
        /// <param name="bt"></param>
        /// <returns></returns>
        public bool Write(byte bt)
        {
            byte[] bufferTemp = new byte[1];
            bufferTemp[0] = bt;
            return Write(bufferTemp, 0, 1);
        }
        /// <summary>
        /// Write string data to serial port as transmitted
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Write(string data)
        {
            if (serialPort.IsOpen)
            {
                // Queued like the byte overloads, so it goes out after the bytes already waiting.
                TxBuffer.AddStringToBuffer(data);
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
