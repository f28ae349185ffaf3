/*
 * Holds the connection values that HoistKeyCardDevice passes unchanged into each native read and
 * write call.
 */
using Quirco.Common.DeviceIntergration;

namespace Torvitro.HMS.KeyLock.Hoist
{
    public class HoistSettings : SerializableSettings
    {
        public string Ip { get; set; }
        public int Port { get; set; }
        public byte DataBaseType { get; set; }
        public string DataSource { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Gives every string a single space and the numbers zero, so no property starts null.
        /// </summary>
        public HoistSettings()
        {
            Ip = " ";
            Port = 0;
            DataBaseType = 0;
            DataSource = " ";
            UserId = " ";
            Password = " ";
        }
    }
}
