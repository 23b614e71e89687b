using Core.Samsung.Enums;
using Core.Samsung.Model;
using Core.Samsung.Service;
using Project.Tests.Android;
using Service.Android;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Project.Tests.Samsung
{
    /// <summary>
    /// The Reinstall and Repair jobs through the Samsung services: firmware download through the cmd.exe and
    /// samloader.exe stand-ins against the catalogue stand-in, checked by the 7z.exe that the build places beside the
    /// shell (and so beside the tests, which reference it), flashing through the Flash.Shell stand-in.
    /// </summary>
    [Collection("PhoneStandIn")]
    public class FirmwareTests : IDisposable
    {
        readonly FirmwareCatalogue _catalogue = new FirmwareCatalogue();
        readonly string _roms = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dl-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            _catalogue.Dispose();
            Environment.SetEnvironmentVariable("PHONE_STANDIN_DIR", null);
            try { Directory.Delete(_roms, true); } catch (IOException) { }
        }

        [Fact]
        public void ReinstallReadsThePhoneListsItsFirmwareDownloadsAndFlashesIt()
        {
            using (var phone = new PhoneStandIn())
            {
                phone.Write("props.txt", "ro.product.brand=samsung\nro.product.model=SM-G973F\nro.build.PDA=G973FXXU9FUL1\n" +
                    "ril.official_cscver=G973FOXM9FUL1\ngsm.version.baseband=G973FXXU9FUL1,G973FXXU9FUL1\nro.csc.sales_code=XEU\n");
                _catalogue.Add("SM-G973F", "XEU", "G973FXXU9FUL1");
                _catalogue.Add("SM-G960F", "XEU", "G960FXXU9FUL1");

                var model = new GetRomInfo(PhoneStandIn.Serial).GetSamsungRomModel();
                var rom = Assert.Single(new DowngradeService().GetRomInfos(model.Model, model.Region));
                Assert.Equal(model.PDAVersion, rom.PDA);
                var samsung = new SamsungService();
                string zip = samsung.StartDownload(rom, _roms);
                Assert.Equal(Path.Combine(_roms, "SM-G973F-XEU-G973FXXU9FUL1", "SM-G973F_XEU_G973FXXU9FUL1.zip"), zip);
                Assert.True(samsung.CheckRomCompleteness(zip));
                var complete = new List<bool>();
                FlashService.ToolsFolder = AppDomain.CurrentDomain.BaseDirectory;
                var flash = new FlashService();
                flash.CompleteEvent += complete.Add;
                flash.StartFlash(flash.ExtractRom(zip), false);

                Assert.True(Assert.Single(complete));
                Assert.True(File.Exists(Path.Combine(phone.Root, "download", "CSC_G973FXXU9FUL1.tar.md5")));
            }
        }

        [Fact]
        public void RepairFindsTheTypedVersionDownloadsAndFlashesIt()
        {
            _catalogue.Add("SM-G973F", "XEU", "G973FXXU9FUL1");
            var phone = Directory.CreateDirectory(Path.Combine(_roms, "phone")).FullName;
            Environment.SetEnvironmentVariable("PHONE_STANDIN_DIR", phone);
            var samsung = new SamsungService();
            var progress = new List<long>();
            samsung.ProgressEvent += (step, done, total) => progress.Add(total - done);

            var rom = new RomInfo { PDA = "G973FXXU9FUL1" };
            Assert.True(samsung.CheckVersionAvailable(ref rom));
            Assert.True(rom.CurrentRom);
            string zip = samsung.StartDownload(new RomInfo { PDA = rom.PDA, CSC = rom.CSC, ModemCP = rom.ModemCP, Region = rom.Region, Model = rom.Model }, _roms);
            Assert.True(samsung.CheckRomCompleteness(zip));
            Assert.Equal(0, progress.Last());
            FlashService.ToolsFolder = AppDomain.CurrentDomain.BaseDirectory;
            var flash = new FlashService();
            var complete = new List<bool>();
            flash.CompleteEvent += complete.Add;
            flash.StartFlash(flash.ExtractRom(zip), true);

            Assert.True(Assert.Single(complete));
            var written = Directory.GetFiles(Path.Combine(phone, "download")).Select(Path.GetFileName).OrderBy(p => p);
            Assert.Equal(new[] { "AP_G973FXXU9FUL1.tar.md5", "BL_G973FXXU9FUL1.tar.md5", "CP_G973FXXU9FUL1.tar.md5", "HOME_CSC_G973FXXU9FUL1.tar.md5" }, written);
        }

        [Fact]
        public void NoFirmwareForTheModelOrNoVersionGivesNoPath()
        {
            _catalogue.Add("SM-G973F", "XEU", "G973FXXU9FUL1");
            var service = new SamsungService();
            var errors = new List<RomGetError>();
            service.ErrorEvent += errors.Add;

            Assert.Null(service.StartDownload(new RomInfo { Model = "SM-A000", Region = "XEU", PDA = "A000XXU1AAA1", CSC = "A000OXM1AAA1", ModemCP = "A000XXU1AAA1" }, _roms));
            Assert.Null(service.StartDownload("G000XXU1AAA1", _roms));
            Assert.Empty(errors);
            Assert.Null(service.StartDownload("", _roms));
            var unknown = new RomInfo { PDA = "G973FXXU9ZZZ9" };
            Assert.False(service.CheckVersionAvailable(ref unknown));
            Assert.Equal(new[] { RomGetError.EmptyPDA, RomGetError.matchError }, errors.ToArray());
        }

        /// <summary>A download cut short is fetched once more; when that one is cut short too, the download gives up.</summary>
        [Theory]
        [InlineData(1, true)]
        [InlineData(3, false)]
        public void DownloadCutShortIsFetchedAgain(int cutShort, bool complete)
        {
            _catalogue.Add("SM-G973F", "XEU", "G973FXXU9FUL1");
            _catalogue.CutShort = cutShort;

            string path = new SamsungService().StartDownload("G973FXXU9FUL1", _roms);

            Assert.Equal(2, _catalogue.FirmwareRequests);
            Assert.Equal(complete, path != null && new SamsungService().CheckRomCompleteness(path));
        }

        [Fact]
        public void IncompleteArchiveIsRefused()
        {
            _catalogue.Add("SM-G973F", "XEU", "G973FXXU9FUL1");
            var whole = File.ReadAllBytes(Path.Combine(_catalogue.Folder, "SM-G973F_XEU_G973FXXU9FUL1.zip"));
            string part = Path.Combine(_roms, "part.zip");
            File.WriteAllBytes(part, whole.Take(whole.Length - 1000).ToArray());

            Assert.False(new SamsungService().CheckRomCompleteness(part));
            Assert.Null(new FlashService().ExtractRom(part));
        }

        [Fact]
        public void FlashReportsExtractAndFlashProgressThenCompletes()
        {
            var phone = Directory.CreateDirectory(Path.Combine(_roms, "phone")).FullName;
            Environment.SetEnvironmentVariable("PHONE_STANDIN_DIR", phone);
            string zip = Path.Combine(_roms, "fw.zip");
            _catalogue.Add("SM-G973F", "XEU", "G973FXXU9FUL1");
            File.Copy(Path.Combine(_catalogue.Folder, "SM-G973F_XEU_G973FXXU9FUL1.zip"), zip);
            FlashService.ToolsFolder = AppDomain.CurrentDomain.BaseDirectory;
            var service = new FlashService();
            var steps = new List<(FlashStep step, double total, double done)>();
            var complete = new List<bool>();
            service.ProgressEvent += (step, total, done) => steps.Add((step, total, done));
            service.CompleteEvent += complete.Add;
            service.Init();

            string folder = service.ExtractRom(zip);
            service.StartFlash(folder, true);

            Assert.Equal(FlashStep.Extract, steps.First().step);
            var flash = steps.Where(p => p.step == FlashStep.FlashRom).ToList();
            Assert.NotEmpty(flash);
            Assert.Equal(flash.Last().total, flash.Last().done);
            Assert.True(Assert.Single(complete));
        }

        [Fact]
        public void FlashingProgramFailingReportsFailure()
        {
            string zip = Path.Combine(_roms, "fw.zip");
            _catalogue.Add("SM-G973F", "XEU", "G973FXXU9FUL1");
            File.Copy(Path.Combine(_catalogue.Folder, "SM-G973F_XEU_G973FXXU9FUL1.zip"), zip);
            FlashService.ToolsFolder = AppDomain.CurrentDomain.BaseDirectory;
            var service = new FlashService();
            var complete = new List<bool>();
            service.CompleteEvent += complete.Add;

            // No phone in download mode: the flashing program ends with an error.
            service.StartFlash(service.ExtractRom(zip), false);

            Assert.False(Assert.Single(complete));
        }
    }
}
