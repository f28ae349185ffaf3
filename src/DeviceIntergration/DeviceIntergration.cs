/*
 * Holds the name the device is registered under, and an empty settings base.
 */
namespace Quirco.Common.DeviceIntergration
{
    public static class KnownDeviceInterfaces
    {
        public const string KeyLockHoist = "KeyLockHoist";
    }

    public abstract class SerializableSettings
    {
    }
}
