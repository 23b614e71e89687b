using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Service.Export;
using Service.Export.ExportFormat;
using Service.Export.Model;
using Utilities.AppTool;
using Utilities.Config;
using Xunit;

namespace Project.Tests.Export
{
    public class ExportTests
    {
        private static string NewDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static List<EContactModel> Contacts()
        {
            var ann = new EContactModel { FullName = "Ann Lee", FirstName = "Ann", LastName = "Lee", Note = "met in Oslo", Birthday = new DateTime(1990, 3, 5) };
            ann.PhoneNumber.Add(new KeyValue { Key = "mobile", Value = "+1 555 0100" });
            ann.Email.Add(new KeyValue { Key = "home", Value = "ann@example.org" });
            return new List<EContactModel> { ann, new EContactModel { FullName = "Bo" } };
        }

        [Fact]
        public void ContactsExportToOneVcardEach()
        {
            var dir = NewDir();
            var service = EFormatService.CreateExportService(ExportCategoryType.Contact, ExportFormatType.VCF);

            service.StartExport(Contacts(), dir);

            Assert.Equal(2, service.SuccessCount);
            var card = File.ReadAllLines(Directory.GetFiles(dir, "Ann*.vcf").Single());
            Assert.Equal(new[] { "BEGIN:VCARD", "VERSION:3.0", "N:Ann;;Lee", "FN:Ann Lee", "BDAY:1990-03-05", "NOTE:met in Oslo",
                "TEL;TYPE=mobile;CELL:+1 555 0100", "EMAIL;TYPE=home:ann@example.org", "END:VCARD" }, card);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void VcardExportOfNothingOrIntoAnUnwritableFolderWritesNoCard(bool unwritable)
        {
            var dir = NewDir();
            // A folder path below a plain file cannot be created, even by root.
            var target = unwritable ? Path.Combine(dir, "file.txt", "out") : dir;
            File.WriteAllText(Path.Combine(dir, "file.txt"), "");
            var failed = new List<object>();
            var service = EFormatService.CreateExportService(ExportCategoryType.Contact, ExportFormatType.VCF);
            service.ExportSignleFailedEvent += failed.Add;

            service.StartExport(unwritable ? Contacts() : new List<EContactModel>(), target);

            Assert.Equal(0, service.SuccessCount);
            Assert.Empty(Directory.GetFiles(dir, "*.vcf", SearchOption.AllDirectories));
            Assert.Equal(unwritable ? new[] { "Ann Lee", "Bo" } : new string[0],
                failed.Cast<EContactModel>().Select(p => p.FullName).Distinct());
        }

        [Fact]
        public void FileExportDownloadsEachFileAndRecordsAMissingOne()
        {
            var photo = new byte[] { 1, 2, 3, 4, 5 };
            ResultDataManager.ClearRecord();
            var dir = NewDir();

            using (var server = new CoreLibs.LocalServer((context, body) =>
            {
                if (context.Request.Url.AbsolutePath == "/a.jpg")
                    context.Response.OutputStream.Write(photo, 0, photo.Length);
                else
                    context.Response.StatusCode = 404;
                context.Response.Close();
                return null;
            }))
                new FileExportService().Export(new List<EFileModel>
                {
                    new EFileModel { FileName = "a.jpg", DownloadUrl = server.Url + "a.jpg" },
                    new EFileModel { FileName = "gone.jpg", DownloadUrl = server.Url + "gone.jpg" },
                }, dir);

            Assert.Equal(photo, File.ReadAllBytes(Path.Combine(dir, "a.jpg")));
            Assert.False(File.Exists(Path.Combine(dir, "gone.jpg")));
            Assert.Equal(new object[] { "gone.jpg" }, ResultDataManager.Instance.ResultList
                .Where(r => r.FailedType == EnumTransferResult.DOWNLOAD_FAIL).Select(r => r.TransferItem));
        }
    }
}
