using System.Collections.Generic;
using Core.AndroidConnect.New;
using Core.AndroidConnect.New.Brand;
using Core.AndroidConnect.New.Info;
using Project.AndroidData.Connect;
using Project.Tests.Android;
using Xunit;

namespace Project.Tests.AndroidConnect
{
    [Collection("PhoneStandIn")]
    public class DeviceInfoGetTests
    {
        [Fact]
        public void GetDeviceInfo_StoresTheAgentsAnswerOnTheTrackedDevice()
        {
            using (var phone = new PhoneStandIn())
            {
                DeviceConnection._adbDevices = new Dictionary<string, AdbDevice>
                {
                    [PhoneStandIn.Serial] = new AdbDevice { SerialNumber = PhoneStandIn.Serial, IP = phone.HttpAddress }
                };

                Assert.True(new DeviceInfoGet().GetDeviceInfo(PhoneStandIn.Serial));
                var info = DeviceConnection._adbDevices[PhoneStandIn.Serial].DeviceInfo;
                Assert.Equal("samsung", info.deviceBrand);
                Assert.Equal("SM-G973F", info.deviceModel);
            }
        }

        [Theory]
        [InlineData("VID_12D1", "HUAWEI")]
        [InlineData("VID_FFFF", null)]
        public void GetBrand_MapsTheVendorIdAfterTheUnderscore(string vid, string brand)
        {
            Assert.Equal(brand, new BrandTool().GetBrand(vid));
        }
    }
}
