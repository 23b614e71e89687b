using System;
using System.Collections.Generic;
using CommonServiceLocator;
using Module.Base.Activity.Utilities;
using Module.Base.Model;
using Module.Base.ViewModel.Common.Inherit;
using Service.RG.Config;
using Xunit;

namespace Project.Tests.iOS
{
    [Collection("IPhoneStandIn")]
    public class LicenceGateTests
    {
        /// <summary>A device page of an iOS module, as the verification page asks the licence.</summary>
        private class DevicePage : DeviceConnectionBase<ModuleParameter>
        {
            public bool Check(string ecid) => RGCheckDeviceIsAvailable(FeatureType.QualityInspection, ecid, false);
        }

        private class EmptyLocator : ServiceLocatorImplBase
        {
            protected override object DoGetInstance(Type serviceType, string key) => null;
            protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => new object[0];
        }

        [Fact]
        public void DeviceVerification_UnregisteredDeviceIsRefused()
        {
            ServiceLocator.SetLocatorProvider(() => new EmptyLocator());
            GermanRG.IsRegister = false;
            Assert.False(new DevicePage().Check(IPhoneStandIn.Ecid.ToString()));
        }
    }
}
