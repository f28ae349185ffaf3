using System;
using System.IO;
using Microsoft.Practices.Unity;
using Quirco.Common.DeviceIntergration;
using Quirco.Common.DeviceIntergration.KeyCard;
using Torvitro.HMS.KeyLock.Hoist;
using Xunit;

namespace Torvitro.HMS.KeyLock.Hoist.Tests
{
    public class HoistKeyCardDeviceTests
    {
        private static object ResolveDevice()
        {
            IUnityContainer container = new UnityContainer();
            new HoistModule(container).Initialize();
            return container.Resolve(typeof(IKeyCardDevice), KnownDeviceInterfaces.KeyLockHoist);
        }

        private static HoistKeyCardDevice CreateDevice(string dataSource)
        {
            var device = (HoistKeyCardDevice)ResolveDevice();
            device.DeviceSettings.DataSource = dataSource;
            return device;
        }

        private static KeyCardInfo Card(string roomNo)
        {
            return new KeyCardInfo
            {
                RoomNo = roomNo,
                DateTimeFrom = new DateTime(2026, 12, 11, 14, 0, 0),
                DateTimeTo = new DateTime(2026, 12, 13, 12, 0, 0)
            };
        }

        [Fact]
        public void ModuleRegistersHoistDevice()
        {
            Assert.IsType<HoistKeyCardDevice>(ResolveDevice());
        }

        [Fact]
        public void WriteToUnreachableDataSourceThrows()
        {
            var device = CreateDevice(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "card"));
            var ex = Assert.Throws<KeyCardDeviceException>(() => device.WriteCard(Card("101"), "test", default(CardCreationMode)));
            Assert.EndsWith("Database connection error", ex.Message);
        }
    }
}
