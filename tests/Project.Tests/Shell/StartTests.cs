using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using CommonServiceLocator;
using Module.Base.Activity.Model;
using Module.Base.Activity.Utilities;
using Module.Base.Utilities;
using Prism.Events;
using Prism.Unity;
using Project.Events;
using Project.Shell.Properties;
using Project.Shell.Utilities;
using Service.DllResSvrLibrary;
using Service.DllResSvrLibrary.Resister;
using Unity;
using Xunit;

namespace Project.Tests.Shell
{
    [Collection("LicenceServer")]
    public class StartTests
    {
        /// <summary>
        /// The licence server refuses the activation; the registration check the modules ask RG for then
        /// answers "not registered", and the program stays unregistered.
        /// </summary>
        [Fact]
        public void RefusedActivationLeavesTheProgramUnregistered()
        {
            new Licence.ActivationTests(); // gives ConfigTool an empty settings table (no WMI under Mono)
            using (var server = Licence.ActivationTests.RefusingLicenceServer())
            {
                RegisterTools.Host = server.Url;
                var events = new EventAggregator();
                var container = new UnityContainer();
                container.RegisterInstance<IEventAggregator>(events);
                container.RegisterInstance<IRegisterService>(new RegisterService());
                ServiceLocator.SetLocatorProvider(() => new UnityServiceLocator(container));
                Assert.NotNull(RG.Instance);

                Assert.Empty(ServiceLocator.Current.GetInstance<IRegisterService>().ActivateFeature("user@example.com", "ORDER-1"));
                Service.DllResSvrLibrary.VerifyResult result = null;
                events.GetEvent<CheckRegistedPubSubEvent>().Publish(verify => result = verify(new VerifyModel { DeviceID = "serial-1", Feature = "35-004" }));

                Assert.Equal(new[] { "/api/v3/activation" }, server.Requests.Select(r => r.Url.AbsolutePath));
                Assert.False(result.isRegister);
                Assert.False(GermanRG.IsRegister);
            }
        }

        /// <summary>
        /// track.txt beside the program sets the tracking source and the link source when it holds "t:" then
        /// "v:"; otherwise the saved settings hold, and with none the defaults.
        /// </summary>
        [Theory]
        [InlineData("t:de-chip\nv:partner", "de-chip", "partner")]
        [InlineData("v:partner\nt:de-chip", "Official", "calrivio")]
        public void StartupArgumentsComeFromTrackFile(string track, string source, string urlSource)
        {
            // The link builder reads WPF resources when it is made, which Mono lacks: an empty one stands here.
            var links = typeof(URLManager).GetField("uRLManager", BindingFlags.NonPublic | BindingFlags.Static);
            if (links.GetValue(null) == null)
                links.SetValue(null, FormatterServices.GetUninitializedObject(typeof(URLManager)));
            Settings.Default.TrackSource = "";
            Settings.Default.TrackUrlSourcce = "";
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "track.txt");
            File.WriteAllText(file, track);
            try
            {
                GoogleSubmitManager.AnalysisStartupArguments();
            }
            finally
            {
                File.Delete(file);
            }

            Assert.Equal(source, GoogleSubmitManager.trackSource);
            Assert.Equal(urlSource, URLManager.Instance.URL_Source);
        }
    }
}
