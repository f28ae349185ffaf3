/*
 * Registers HoistKeyCardDevice with the Unity container when Prism initializes the module. Any
 * later resolve of IKeyCardDevice under the KeyLockHoist name then builds that class.
 */
using Common.Logging;
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Quirco.Common.DeviceIntergration;
using Quirco.Common.DeviceIntergration.KeyCard;

namespace Torvitro.HMS.KeyLock.Hoist
{
    public class HoistModule : IModule
    {
        protected static ILog Log = LogManager.GetLogger<HoistModule>();
        private readonly IUnityContainer _container;

        public HoistModule(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            Log.Info("Hoist module intialized");

            // The name is what selects this device, so a resolve without it does not reach this
            // registration.
            _container.RegisterType<IKeyCardDevice, HoistKeyCardDevice>(KnownDeviceInterfaces.KeyLockHoist);
        }
    }
}
