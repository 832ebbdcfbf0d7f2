using System;

namespace AlvaVik.Object
{
    /// <summary>
    /// Event raised by SerialObject for received data and ping requests
    /// </summary>
    public delegate void SerialEvent(object sender, EventArgs e);

    /// <summary>
    /// Serial port communication type
    /// </summary>
    public enum SERIAL_TYPE
    {
        /// <summary>
        /// Raw mode: text lines ended by a line feed
        /// </summary>
        SERIAL_RAW,
        /// <summary>
        /// SECS-I blocks
        /// </summary>
        SERIAL_SECS
    }

    /// <summary>
    /// Kind of a log entry
    /// </summary>
    public enum LOGTYPE
    {
        INFO,
        ERROR
    }

    /// <summary>
    /// Protocol session a log entry comes from
    /// </summary>
    public enum LOGSESSION
    {
        SECS1
    }

    /// <summary>
    /// Direction of a logged message
    /// </summary>
    public enum DIRECTION
    {
        NONE
    }
}
