using System;
using System.Windows.Forms;

namespace AlvaVik.Object
{
    /// <summary>
    /// Object class to handle SECS-1 protocol
    /// </summary>
    public class SecsSerialObject : SerialObject
    {
        /// <summary>
        /// Secs retrys
        /// </summary>
        public int SecsRetrys { get; set; } = 3;
        /// <summary>
        /// End of Transmission (0x04)
        /// </summary>
        public Byte eot = EOT;
        /// <summary>
        /// Acknowlage (0x06)
        /// </summary>
        public Byte ack = ACK;
        /// <summary>
        /// Un-acknowlage (0x15)
        /// </summary>
        public Byte nak = NAK;
        /// <summary>
        /// Inquiry (0x05)
        /// </summary>
        public Byte enq = ENQ;
        /// <summary>
        /// Sized 300 so a full block fits: one length byte, up to 255 body bytes and two checksum
        /// bytes make at most 258.
        /// </summary>
        public byte[] secs1receivebuffer = new byte[300];
        public byte[] secs_transmit_buffer = new byte[300];

        public int secstimer1 = 15; //timer for message length character timeout
        public int secstimer2 = 15; //timer for message content timeout
        public int secstimer3 = 15; //not used/defined in SECS-1
        public int secstimer5 = 10; //secs-1 message not used/reserved for future
        public int secstimer6 = 20; //Ack timer when transmitting a message session
        public int secstimer7 = 20; //Inquiry timer for line contentions
        public int secstimer1default = 50;
        public int secstimer2default = 50;
        public bool ReceivedSecsMessageUpdateReadyFlag { get; set; }
        public bool SentSecsMessageUpdateReadyFlag { get; set; }
        /// <summary>
        /// Slot n starts at n * 1000; the read pointer wraps with &amp; 7, so there are exactly 8
        /// slots.
        /// </summary>
        public byte[] secsReceiveQue = new byte[8000]; //8 messages of 1000 bytes (byte 0 of each 1 k block contains message length)
        public bool SecsRcvGuiDirty = true;
        public bool SecsSendGuiDirty = true;
        public bool SecsGuiDirty = true;

        public int defaultnumberofretriesleft = 5;
        public int my_device_id = 1; //protocol addr of ours
        public SecsSerialData LastMessageReceived = new SecsSerialData();
        public SecsSerialData LastMessageSent = new SecsSerialData();

        /// <summary>
        /// Each row holds the length at column 0, the type at column 1 and the payload from column
        /// 2; rows are picked by a pointer masked with &amp; 7.
        /// </summary>
        public byte[,] SecsSendQue = new byte[8, 1000];
        public byte[] EventData = new byte[512];

        /// <summary>
        /// Fires when the object want send Log
        /// </summary>
        public LogDelegate AppendLog;

        /// <summary>
        /// Fires when the object want save log file
        /// </summary>
        public LogFileDelegate AppendToLogFile;

        #region SecsTimer

        /// <summary>
        /// Fires when a received message is ready to be processed
        /// </summary>
        public SimpleDelegate ProcessReceivedMessage;

        /// <summary>
        /// SECS-1 protocol state
        /// </summary>
        public int secs1_flag = 0;        // in lieu of --secstate--

        /// <summary>
        /// use to indicate wbit was received
        /// </summary>
        public int receivedWbit;

        /// <summary>
        /// Number of bytes left to be detected
        /// </summary>
        public int secs1bytesleft = 0;
        /// <summary>
        /// Write index into secsReceiveQue, 0..7; the queue is empty when it equals
        /// secsReceiveQuePointer2.
        /// </summary>
        public int secsReceiveQuePointer1;
        /// <summary>
        /// Read index into secsReceiveQue, advanced modulo 8 by TestForIncomingMessages.
        /// </summary>
        public int secsReceiveQuePointer2;
        public int secs1receivepointer = 0;    // indicates char order based on receipt

        public int checksumfailed = 0;        // - bad checksum received -
        public int secs1charactersreceived = 0;    //- counts characters returned -
        public int CHECKSUMRECEIVED = 0;        //- checksum received -
        int WaitRespondCountDown = 0;        //- Sender waiting responds -
        public int CHECKSUMCALCULATED = 0;        //- checksum calculated -

        public int secsmessagelength = 0;        //- length of message without length bytes -

        /// <summary>
        /// Good checksum received -
        /// </summary>
        public int checksum_passed = 0;        // - good checksum received -
        public int numberofretriesleft = 0;

        /// <summary>
        /// Counter for equipment to host report error
        /// </summary>
        public int secssendfail = 0;  // - counts title - bad return was from send -
        public int secssendpass = 0;  // 0 - if we're really pessamistic -
        public short systembytes = 0;
        public short systembyte34 = 0;
        public int receiveid = 0;
        #endregion

        public string transitString1;      // - gui string for received message -
        public string transitString2;      // - gui string for sent message -

        public int lastrcvd_length = 0;        // - last message received -
        public int lastrcvd_stream = 0;
        public int lastrcvd_function = 0;
        public int lastrcvd_id = 0;
        public Byte lastrcvd_systembyte1 = 0;
        public Byte lastrcvd_systembyte2 = 0;
        public Byte lastrcvd_systembyte3 = 0;
        public Byte lastrcvd_systembyte4 = 0;

        public int lastrcvd_checksum = 0;
        public int tempsystemRcv = 0;        // - gui use for system byte received -
        public int tempsystemXmt = 0;        // - gui use for system byte sent -
        public int lastsent_length = 0;        // - last message sent -
        public int lastsent_stream = 0;
        public int lastsent_function = 0;
        public int lastsent_id = 0;
        public Byte lastsent_systembyte1 = 0;
        public Byte lastsent_systembyte2 = 0;
        public Byte lastsent_systembyte3 = 0;
        public Byte lastsent_systembyte4 = 0;

        public int lastsent_checksum = 0;

        public bool SecsMessageWaiting = false;
        public int rBit;        // 1: sent by device, 0: sent by host
        public int deviceId;
        public int wBit;
        public int stream;
        public int function;
        public int eBit;
        public int blockNumber;
        public long systemBytes;
        public bool SendS1F1Flag = false;
        public int lastPacketCounter;
        public int packetcounter = 0;
        public int SecsMessagewaitingTosend = 0;

        /// <summary>
        /// Reload values are multiplied by 20 when loaded into secstimer1 and secstimer2, which
        /// count down once per SecsProcessor call.
        /// </summary>
        private int Secs1Timer1_ReLoadValue = 3;
        private int Secs1Timer2_ReLoadValue = 5;
        private int SecsRetrys_ReloadValue = 3;

        /// <summary>
        /// Write index into SecsSendQue, 0..7; the queue is empty when it equals
        /// SecsSendQuePointer2, so eight pending messages are indistinguishable from none.
        /// </summary>
        public int SecsSendQuePointer1;
        /// <summary>
        /// Read index into SecsSendQue, advanced modulo 8 by TestForSecsMessageReadyToSend.
        /// </summary>
        public int SecsSendQuePointer2;

        /// <summary>
        /// Timer for process Secs message
        /// </summary>
        public System.Threading.Timer timerProcessSecsMessage;

        private int SecsReceivedMessageTotalErrorNum = 0;
        private int SecsReceivedMessageTimeoutErrorNum = 0;
        private int SecsReceivedMessageCheckSumErrorNum = 0;
        private int SecsReceivedMessageParsingErrorNum = 0;

        private int SecsSendMessageTimeoutErrorNum = 0;
        private int SecsSendMessageTotalErrorNum = 0;

        #region constructor
        /// <summary>
        /// This is constructor method of SecsSerialObject
        /// </summary>
        public SecsSerialObject()
            : base()
        {
            this.Type = SERIAL_TYPE.SERIAL_SECS;
        }
        #endregion

        /// <summary>
        /// Report event
        /// </summary>
        /// <param name="EventMessage">event message</param>
        public void reportEvent(string EventMessage)
        {
            AppendLog?.Invoke(LOGTYPE.INFO, LOGSESSION.SECS1, DIRECTION.NONE, EventMessage);
        }
        /// <summary>
        /// Report error
        /// </summary>
        /// <param name="Errorcode">error code</param>
        public void reportError(string Errorcode)
        {
            AppendLog?.Invoke(LOGTYPE.ERROR, LOGSESSION.SECS1, DIRECTION.NONE, Errorcode);
        }
        /// <summary>
        /// Inherit from Base class (SerialObject), now can parse character
        /// </summary>
        public override void ProcessReceivedCharacters()
        {
            SecsProcessor();
        }
        /// <summary>
        /// This method resets secs timers and state
        /// </summary>
        public void Reset()
        {
            SecsMessageWaiting = false;
            secstimer1 = 0;
            secstimer2 = 0;
            secs1_flag = 0;
        }
        /// <summary>
        /// Manage SECS-1 protocol
        /// </summary>
        public void SecsProcessor()
        {
            // Run this first: it only starts a transmit while secs1_flag is 0, so a queued send
            // never interrupts a block being received.
            TestForSecsMessageReadyToSend();
            if (SecsMessageWaiting == true)
            {
                SecsMessageWaiting = false;
                ProcessReceivedMessage?.Invoke();
            }
            // Both timers tick once per call and stop at 0; states test for 0 as the timeout.
            if (secstimer1 > 0)
            {
                secstimer1--;
            }
            if (secstimer2 > 0)
            {
                secstimer2--;
            }
            // States 0-3 receive a block and states 10-12 send one; any other value falls back to
            // idle.
            switch (secs1_flag)
            {
                case 0:
                    secs1_idle();
                    break;
                case 1:
                    waiting_for_length();
                    break;
                case 2:
                    read_me_a_character();
                    break;
                case 3:
                    have_secs_message();
                    break;
                case 10:
                    initiate_block_transmit();
                    break;
                case 11:
                    waiting_for_eot();
                    break;
                case 12:
                    waiting_for_ack();
                    break;
                default:
                    secs1_flag = 0;
                    break;
            }
        }

        private void secs1_idle()
        {
            // Do nothing when the receive ring is empty, so GetLastChar's 0 for an empty ring is
            // never read as data.
            if (RxBuffer.Head == RxBuffer.Tail) return;
            // Any byte other than ENQ read while idle is consumed and dropped.
            if (GetLastChar() == ENQ)
            {
                sendToSecsSerialPort(Eot);
                secs1_flag = 1;
                // Timeout for the length byte, for example 5 * 20 = 100 ticks.
                secstimer2 = Secs1Timer2_ReLoadValue * 20;
            }
        }

        private void waiting_for_length()
        {
            if (secstimer2 == 0)
            {
                secs1_flag = 0;
                sendToSecsSerialPort(Nak);
                SecsReceivedMessageTotalErrorNum++;
                SecsReceivedMessageTimeoutErrorNum++;
                reportError("Waiting for Length byte TimeOut");
                return;
            }
            if (RxBuffer.Head == RxBuffer.Tail) return;
            Byte chr = GetLastChar();
            secs1receivebuffer[0] = chr;
            // The length byte counts header and data only; the two checksum bytes follow, hence +
            // 2. Example: length 10 means 12 more bytes.
            secs1bytesleft = chr;
            secs1bytesleft = secs1bytesleft + 2;
            secs1receivepointer = 1;
            // Inter-character timeout for the rest of the block, for example 3 * 20 = 60 ticks; it
            // is not reloaded per character, so it bounds the whole block.
            secstimer1 = Secs1Timer1_ReLoadValue * 20;
            secs1charactersreceived = 1;
            secs1_flag = 2;
        }

        private void read_me_a_character()
        {
            if (secstimer1 == 0)
            {
                secs1_flag = 0;
                sendToSecsSerialPort(Nak);
                SecsReceivedMessageTotalErrorNum++;
                SecsReceivedMessageTimeoutErrorNum++;
                reportError("TimeOut waiting for characters in message");
                return;
            }
            // Reads as many bytes as are available, then returns and resumes on the next tick with
            // the count still pending.
            while (secs1bytesleft != 0)
            {
                if (RxBuffer.Head == RxBuffer.Tail) return;
                Byte chr = GetLastChar();
                secs1receivebuffer[secs1receivepointer] = chr;
                secs1receivepointer++;
                secs1charactersreceived++;
                secs1bytesleft--;
            }
            if (checksumreceivecheck() != true)                // - checksum failed -
            {
                checksumfailed++;
                secs1_flag = 0;
                sendToSecsSerialPort(Nak);
                SecsReceivedMessageTotalErrorNum++;
                SecsReceivedMessageCheckSumErrorNum++;
                reportError("Rcv Cksum Err");
                return;
            }
            // State 3 hands the validated block to have_secs_message on the next tick.
            secs1_flag = 3;
            checksum_passed++;
            sendToSecsSerialPort(Ack);
            return;
        }

        private void have_secs_message()
        {
            secs1_flag = 0;
            // Blocks shorter than a 10-byte header are acknowledged but then ignored.
            if (secs1receivebuffer[0] < 10) return;

            if (LastMessageReceived.Parse(secs1receivebuffer) == true)
            {
                SecsMessageWaiting = true;
            }
            else
            {
                SecsReceivedMessageTotalErrorNum++;
                SecsReceivedMessageParsingErrorNum++;
                reportError("Secs message Parsing error.");
                return;
            }
            SecsRcvGuiDirty = true;
            WaitRespondCountDown = 0;
        }

        private void initiate_block_transmit()
        {
            sendToSecsSerialPort(Enq);
            // Reuses secstimer2 as the wait for EOT after ENQ.
            secstimer2 = Secs1Timer2_ReLoadValue * 20;
            secs1_flag = 11;
            WaitRespondCountDown = 3;
        }

        private void waiting_for_eot()
        {
            if (secstimer2 == 0)                    //  - timeout -
            {
                // Each timeout consumes one retry and re-sends ENQ by going back to state 10.
                if (numberofretriesleft >= 1)            //  - retry -
                {
                    numberofretriesleft = numberofretriesleft - 1;
                    secs1_flag = 10;
                }
                else
                {
                    secs1_flag = 0;
                    secssendfail++;
                    AppendLog?.Invoke(LOGTYPE.ERROR, LOGSESSION.SECS1, DIRECTION.NONE, "SECSII Send TIMEOUT");
                }
                return;
            }

            if (RxBuffer.Head == RxBuffer.Tail) return;

            // Any reply other than EOT, including ENQ from the other side, ends the send without a
            // retry.
            if (GetLastChar() != EOT)            // - not a eot char -
            {
                secs1_flag = 0;
                secssendfail++;
                AppendLog?.Invoke(LOGTYPE.ERROR, LOGSESSION.SECS1, DIRECTION.NONE, "SECSII Send TIMEOUT");
                return;
            }

            // The byte count sent is the length byte plus itself plus two checksum bytes; a length
            // of 10 sends 13 bytes.
            int i = secs_transmit_buffer[0];
            i = i + 3;

            // With the port closed the state stays at 11 until secstimer2 expires and a retry or
            // failure follows.
            if ((serialPort == null) || !serialPort.IsOpen) return;
            try
            {
                serialPort.Write(secs_transmit_buffer, 0, i);
            }
            catch (Exception)
            {
            }
            // The ACK wait gets a full timeout of its own.
            secstimer2 = Secs1Timer2_ReLoadValue * 20;
            secs1_flag = 12;
        }

        private void waiting_for_ack()
        {
            if (secstimer2 == 0)                    // - timeout -
            {
                if (numberofretriesleft >= 1)            // - retries left -
                {
                    numberofretriesleft = numberofretriesleft - 1;
                    secs1_flag = 10;
                }
                else
                {
                    secs1_flag = 0;
                    secssendfail++;
                    SecsSendGuiDirty = true;
                }
                return;
            }

            if (RxBuffer.Head == RxBuffer.Tail) return;

            Byte chr = GetLastChar();
            if (chr == ACK)
            {
                secssendpass++;
                secs1_flag = 0;
                return;
            }

            // Any byte other than ACK or NAK consumes a retry and re-sends, unless no retries are
            // left.
            if ((chr == NAK) || (numberofretriesleft < 1))
            {
                secs1_flag = 0;
                secssendfail++;
                SecsSendMessageTimeoutErrorNum++;
                SecsSendMessageTotalErrorNum++;
                reportError("SECSII Send TimeOut");
                return;
            }

            numberofretriesleft = numberofretriesleft - 1;
            secs1_flag = 10;
        }


        private bool checksumreceivecheck()
        {
            int i;
            int j;
            int k;

            // The sum covers bytes 1..length, that is header and data, not the length byte.
            // Example: length 10 sums bytes 1 through 10; the checksum is in bytes 11 and 12.
            i = secs1receivebuffer[0];
            secsmessagelength = i;
            j = 0;
            for (k = 1; k < i + 1; k++)
            {
                j = j + secs1receivebuffer[k];                        //   - get checksum -
            }
            //checksum high byte
            int high_byte = secs1receivebuffer[i + 1];
            //checksum low byte
            int low_byte = secs1receivebuffer[i + 2];
            //set received checksum
            k = low_byte;
            // The checksum is sent high byte first, so high * 256 + low; the sum is an int and is
            // not truncated to 16 bits before the compare.
            k = k + (high_byte * 256);
            CHECKSUMRECEIVED = k;
            CHECKSUMCALCULATED = j;
            ReceivedSecsMessageUpdateReadyFlag = true;
            //compare calculated checksum and received checksum
            if (j != k)
            {
                return false;
            }
            return true;
        }

        private void parse_send_message()
        {
            if (LastMessageSent.Parse(secs_transmit_buffer))
            {
                SentSecsMessageUpdateReadyFlag = true;
            }
        }

        /// <summary>
        /// Sends out data via Protocol only, DOES NOT ADD ANY HEADERS
        /// </summary>
        /// <param name="data">raw data</param>
        /// <param name="length">data size</param>
        public void SendSecsMessage(byte[] data, int length)
        {
            // Throws if serialPort is null; unlike sendToSecsSerialPort there is no null check.
            if (!serialPort.IsOpen) return;
            send_secs_message(data, length);
            LastMessageSent.Parse(data);
        }

        /// <summary>
        /// Send a string to equipment via secs serial port
        /// </summary>
        /// <param name="s"></param>
        public void sendToSecsSerialPort(String s)
        {
            if ((serialPort != null) && serialPort.IsOpen)
                try
                {
                    serialPort.Write(s);
                }
                catch (Exception)
                {
                }
        }

        /// <summary>
        /// send secs message
        /// </summary>
        /// <param name="message"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public bool send_secs_message(byte[] message, int length)
        {
            send_secs_message(message, 0, length);

            return true;
        }

        /// <summary>
        /// save secs message into que
        /// </summary>
        /// <param name="message"></param>
        /// <param name="stype"></param>
        /// <param name="length"></param>
        public void send_secs_message(byte[] message, byte stype, int length)
        {
            int i;
            if (message == null) return;
            if (length < 1) return;

            // The length is stored as one byte, so lengths over 255 are truncated (the send takes
            // its count from the block itself), and the copy below indexes up to length + 1, which
            // must stay below 1000.
            SecsSendQue[SecsSendQuePointer1, 0] = (byte)length;
            SecsSendQue[SecsSendQuePointer1, 1] = stype;
            for (i = 0; i < length; i++)
            {
                SecsSendQue[SecsSendQuePointer1, i + 2] = message[i];
            }
            SecsSendQuePointer1 = SecsSendQuePointer1 + 1;
            // Wraps the write index over 8 slots; the read index is not checked, so a ninth
            // pending message overwrites the oldest.
            SecsSendQuePointer1 &= 7;
        }

        /// <summary>
        /// read message from que, and response to the message
        /// </summary>
        public void TestForIncomingMessages()
        {
            int bytecount;
            if (secsReceiveQuePointer1 == secsReceiveQuePointer2) return;

            // Only dequeues while no message is waiting, so have_secs_message never parses over
            // one not yet processed.
            if (SecsMessageWaiting == true) return;
            bytecount = secsReceiveQue[(secsReceiveQuePointer2 * 1000) + 0];
            System.Array.Copy(secsReceiveQue, (secsReceiveQuePointer2 * 1000) + 1, secs1receivebuffer, 0, bytecount);
            secsReceiveQuePointer2 = secsReceiveQuePointer2 + 1;
            secsReceiveQuePointer2 &= 7;
            have_secs_message();
        }

        /// <summary>
        /// Process that send message if ready
        /// </summary>
        public void TestForSecsMessageReadyToSend()
        {
            // Only starts a send from idle; a nonzero state means a block is being received or
            // sent.
            if (secs1_flag > 0) return;

            if (SecsSendQuePointer1 == SecsSendQuePointer2) return;

            // Column 0 keeps only the low byte of a full block's 257 bytes, so the count is read from
            // the block's own length byte, as waiting_for_eot sends it: that byte, the bytes it
            // counts and the two checksum bytes.
            int bytecount = SecsSendQue[SecsSendQuePointer2, 2] + 3;
            byte stype = SecsSendQue[SecsSendQuePointer2, 1];
            byte[] buffer = new byte[bytecount];
            // The count is 3 to 258, so the block always fits the transmit buffer.
            if ((bytecount > 0) & (bytecount <= secs_transmit_buffer.Length))
            {
                for (int i = 0; i < bytecount; i++)
                {
                    buffer[i] = SecsSendQue[SecsSendQuePointer2, i + 2];
                }
            }

            SecsSendQuePointer2 = SecsSendQuePointer2 + 1;
            SecsSendQuePointer2 &= 7;

            System.Array.Copy(buffer, secs_transmit_buffer, buffer.Length);
            parse_send_message();
            // Each message gets SecsRetrys_ReloadValue retries, so one first try plus up to three
            // more.
            numberofretriesleft = SecsRetrys_ReloadValue;
            secs1_flag = 10;
            secstimer1 = Secs1Timer1_ReLoadValue * 20;
        }
    }
}
