using Core.Samsung.Enums;
using Core.Samsung.Model;
using Core.Samsung.Service;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Project.Tests.CoreLibs
{
    public class SamsungTests
    {
        [Fact]
        public void BaseVersionIsLookedUpInFirmwareCatalogue()
        {
            // Catalogue stand-in: answers the entries whose model or PDA version is the one asked for.
            var catalogue = new[] { new RomInfo { Model = "SM-G960U", Region = "XAA", PDA = "G960USQU1ARB7", CSC = "G960UOYN1ARB7", ModemCP = "G960USQU1ARB7" } };
            using (var server = new LocalServer((request, body) => JsonConvert.SerializeObject(
                catalogue.Where(p => p.Model == request.QueryString["model"] || p.PDA == request.QueryString["model"]))))
            {
                DowngradeService.ServerAddress = server.Url;
                var service = new SamsungService();
                var errors = new List<RomGetError>();
                service.ErrorEvent += errors.Add;

                var rom = new RomInfo { PDA = "G960USQU1ARB7" };
                Assert.True(service.CheckVersionAvailable(ref rom));
                Assert.Equal("SM-G960U", rom.Model);
                Assert.True(rom.CurrentRom);

                var unknown = new RomInfo { PDA = "G960USQU9ZZZ9" };
                Assert.False(service.CheckVersionAvailable(ref unknown));
                Assert.Equal(RomGetError.matchError, Assert.Single(errors));
            }
        }
    }
}
