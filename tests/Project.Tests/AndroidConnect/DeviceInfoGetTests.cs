using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Core.AndroidConnect.New;
using Core.AndroidConnect.New.Brand;
using Core.AndroidConnect.New.Info;
using Project.AndroidData.Connect;
using Xunit;

namespace Project.Tests.AndroidConnect
{
    public class DeviceInfoGetTests
    {
        // The phone agent's HTTP service, stood in for on 127.0.0.1: answers /deviceinfo once.
        [Fact]
        public async Task GetDeviceInfo_StoresTheAgentsAnswerOnTheTrackedDevice()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var agent = new HttpListener())
            {
                agent.Prefixes.Add($"http://127.0.0.1:{port}/");
                agent.Start();
                var served = Task.Run(() =>
                {
                    var ctx = agent.GetContext();
                    var body = Encoding.UTF8.GetBytes(ctx.Request.Url.AbsolutePath == "/deviceinfo"
                        ? "{\"androidVersion\":\"11\",\"deviceBrand\":\"samsung\",\"deviceModel\":\"SM-G991B\"}" : "{}");
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                });
                DeviceConnection._adbDevices = new Dictionary<string, AdbDevice>
                {
                    ["r58m"] = new AdbDevice { SerialNumber = "r58m", IP = $"127.0.0.1:{port}" }
                };

                Assert.True(new DeviceInfoGet().GetDeviceInfo("r58m"));
                await served;
                var info = DeviceConnection._adbDevices["r58m"].DeviceInfo;
                Assert.Equal("samsung", info.deviceBrand);
                Assert.Equal("SM-G991B", info.deviceModel);
            }
        }

        [Theory]
        [InlineData("VID_12D1", "HUAWEI")]
        [InlineData("VID_04E8", "SAMSUNG")]
        [InlineData("VID_FFFF", null)]
        public void GetBrand_MapsTheVendorIdAfterTheUnderscore(string vid, string brand)
        {
            Assert.Equal(brand, new BrandTool().GetBrand(vid));
        }
    }
}
