/*
 * Defines the key-card device contract and its data. A card is written from a KeyCardInfo and read
 * back as a KeyCardReadInfo, and device failures surface as a KeyCardDeviceException carrying a
 * code and a message.
 */
using System;
using Common.Logging;

namespace Quirco.Common.DeviceIntergration.KeyCard
{
    public interface IKeyCardDevice
    {
        KeyCardReadInfo ReadCard();

        void WriteCard(KeyCardInfo cardInfo, string userName, CardCreationMode mode);
    }

    /// <summary>
    /// The new() constraint lets DeviceSettings start as a fresh TSettings instance.
    /// </summary>
    public abstract class BaseKeyCardDevice<TSettings> : IKeyCardDevice where TSettings : new()
    {
        /// <summary>
        /// This static field sits in a generic type, so each TSettings has its own Log.
        /// </summary>
        protected static ILog Log = LogManager.GetLogger<BaseKeyCardDevice<TSettings>>();

        public TSettings DeviceSettings { get; set; } = new TSettings();

        public abstract KeyCardReadInfo ReadCard();

        public abstract void WriteCard(KeyCardInfo cardInfo, string userName, CardCreationMode mode);
    }

    public class KeyCardInfo
    {
        public string RoomNo { get; set; }
        /// <summary>
        /// The dates are nullable when writing but non-nullable in KeyCardReadInfo.
        /// </summary>
        public DateTime? DateTimeFrom { get; set; }
        public DateTime? DateTimeTo { get; set; }
    }

    public class KeyCardReadInfo
    {
        public string RoomNo { get; set; }
        public DateTime DateTimeFrom { get; set; }
        public DateTime DateTimeTo { get; set; }
    }

    /// <summary>
    /// The enum has no members, so default(CardCreationMode) is 0.
    /// </summary>
    public enum CardCreationMode
    {
    }

    public class KeyCardDeviceException : Exception
    {
        public string Code { get; }

        public KeyCardDeviceException(string code, string message) : base(message)
        {
            Code = code;
        }
    }
}
