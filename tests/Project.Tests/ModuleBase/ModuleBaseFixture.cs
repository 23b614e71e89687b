using CommonServiceLocator;
using Prism.Events;
using Prism.Unity;
using Unity;

namespace Project.Tests.ModuleBase
{
    /// <summary>
    /// The service locator the Module.Base models reach for their event aggregator, as the shell sets it
    /// up: a Unity container through the Prism stand-in.
    /// </summary>
    internal static class ModuleBaseFixture
    {
        private static readonly object Lock = new object();
        private static UnityContainerExtension container;

        public static UnityContainerExtension Container
        {
            get
            {
                lock (Lock)
                {
                    if (container == null)
                    {
                        container = new UnityContainerExtension();
                        container.RegisterInstance(typeof(IEventAggregator), new EventAggregator());
                        ServiceLocator.SetLocatorProvider(() => new UnityServiceLocator(container.Instance));
                    }
                    return container;
                }
            }
        }
    }
}
