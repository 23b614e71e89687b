using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Service.DllResSvrLibrary;
using Service.DllResSvrLibrary.Resister;
using Utilities.Config;
using Xunit;

namespace Project.Tests.Licence
{
    // The licence server's address is one per process: the tests that set it run one at a time.
    [Collection("LicenceServer")]
    public class ActivationTests
    {
        public ActivationTests()
        {
            // Settings come from ConfigTool, whose constructor finds its folders by WMI, which Mono lacks:
            // an empty one answers every setting with its default.
            var instance = typeof(ConfigTool).GetField("_configTool", BindingFlags.NonPublic | BindingFlags.Static);
            if (instance.GetValue(null) != null) return;
            var config = FormatterServices.GetUninitializedObject(typeof(ConfigTool));
            typeof(ConfigTool).GetField("_settings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(config, new Dictionary<string, object>());
            instance.SetValue(null, config);
        }

        /// <summary>Licence server stand-in on 127.0.0.1: every request is refused (403 with a JSON error).</summary>
        internal static CoreLibs.LocalServer RefusingLicenceServer() => new CoreLibs.LocalServer((context, body) =>
        {
            context.Response.StatusCode = 403;
            context.Response.ContentType = "application/json";
            return "{\"error\":\"order not found\"}";
        });

        /// <summary>Without an email or order no request is sent; with no server the error says the response is null.</summary>
        [Theory]
        [InlineData("", "ORDER-1", false)]
        [InlineData("user@example.com", "ORDER-1", true)]
        public void ActivationWithoutInputOrServerGivesNothing(string email, string order, bool stopServer)
        {
            using (var server = RefusingLicenceServer())
            {
                RegisterTools.Host = server.Url;
                if (stopServer) server.Dispose();
                var service = new RegisterService();
                Service.DllResSvrLibrary.Resister.VerifyResult error = null;
                service.ErrorEvent += e => error = e;

                Assert.Empty(service.ActivateFeature(email, order));
                Assert.Empty(server.Requests);
                Assert.Equal(stopServer ? "The Response is null,please check the network." : null, error?.Result);
            }
        }
    }
}
