/*
 * Runs one key-card job from the command line. It sets console logging, lets HoistModule register
 * the device in a Unity container, resolves that device by name and points its settings at a data
 * source. It then writes or reads one card. Only a KeyCardDeviceException becomes a printed
 * message and exit code 1; success returns 0.
 */
using System;
using System.Globalization;
using Common.Logging;
using Common.Logging.Simple;
using Microsoft.Practices.Unity;
using Quirco.Common.DeviceIntergration;
using Quirco.Common.DeviceIntergration.KeyCard;
using Torvitro.HMS.KeyLock.Hoist;

namespace Example
{
    // Does the HMS host's part: logging, the container, the module's start, then one card job.
    public static class Program
    {
        public static int Main(string[] args)
        {
            LogManager.Adapter = new ConsoleOutLoggerFactoryAdapter(LogLevel.All, false, false, true, null);
            IUnityContainer container = new UnityContainer();
            new HoistModule(container).Initialize();
            var device = (HoistKeyCardDevice)container.Resolve(typeof(IKeyCardDevice), KnownDeviceInterfaces.KeyLockHoist);
            // args[0] is the data source and args[1] picks the job, so at least two arguments are
            // needed.
            device.DeviceSettings.DataSource = args[0];
            try
            {
                // Any value other than "write" reads the card. Writing also needs args[2] as the
                // room and args[3] and args[4] as dates, such as "2026-12-11 14:00".
                if (args[1] == "write")
                {
                    device.WriteCard(new KeyCardInfo
                    {
                        RoomNo = args[2],
                        DateTimeFrom = DateTime.Parse(args[3], CultureInfo.InvariantCulture),
                        DateTimeTo = DateTime.Parse(args[4], CultureInfo.InvariantCulture)
                    }, Environment.UserName, default(CardCreationMode));
                }
                else
                {
                    var card = device.ReadCard();
                    Console.WriteLine($"{card.RoomNo} {card.DateTimeFrom:yyyy-MM-dd HH:mm} {card.DateTimeTo:yyyy-MM-dd HH:mm}");
                }
            }
            catch (KeyCardDeviceException ex)
            {
                Console.WriteLine(ex.Message);
                return 1;
            }
            return 0;
        }
    }
}
