/*
 * Checks the Hoist device through the same path the host uses: HoistModule fills a Unity
 * container, and the device is resolved by the KeyLockHoist name. Each test points DataSource at a
 * temp-folder path, so the cases differ only in whether that folder or file exists. A missing
 * folder makes writing fail, a temp file lets a card round-trip, and a missing file makes reading
 * fail.
 */
using System;
using System.IO;
using Microsoft.Practices.Unity;
using Quirco.Common.DeviceIntergration;
using Quirco.Common.DeviceIntergration.KeyCard;
using Xunit;

namespace Torvitro.HMS.KeyLock.Hoist.Tests
{
    public class HoistKeyCardDeviceTests
    {
        /// <summary>
        /// Resolves by name the same way Program.Main does.
        /// </summary>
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

        private static KeyCardInfo Card()
        {
            return new KeyCardInfo
            {
                RoomNo = "101",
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
            // The Guid names a folder that is never created, so the path under it can't be
            // reached.
            var device = CreateDevice(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "card"));
            var ex = Assert.Throws<KeyCardDeviceException>(() => device.WriteCard(Card(), "test", default(CardCreationMode)));
            // Only the end of the message is checked.
            Assert.EndsWith("Database connection error", ex.Message);
        }

        [Fact]
        public void WrittenCardReadsBack()
        {
            // GetTempFileName creates an empty file and returns its path.
            var device = CreateDevice(Path.GetTempFileName());
            device.WriteCard(Card(), "test", default(CardCreationMode));
            var card = device.ReadCard();
            Assert.Equal("101", card.RoomNo);
            // Card() builds a new instance on each call, so the dates are compared by value.
            Assert.Equal(Card().DateTimeFrom, card.DateTimeFrom);
            Assert.Equal(Card().DateTimeTo, card.DateTimeTo);
        }

        [Fact]
        public void ReadWithNoCardThrows()
        {
            // Nothing is ever created at this Guid path, so no card exists there.
            var device = CreateDevice(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            var ex = Assert.Throws<KeyCardDeviceException>(() => device.ReadCard());
            Assert.EndsWith("No card error", ex.Message);
        }
    }
}
