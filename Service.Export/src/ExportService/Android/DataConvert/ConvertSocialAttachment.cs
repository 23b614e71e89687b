/*
 * Turns a list of social attachment URLs into download entries for saving to the computer, using
 * the URL as the source and a name derived from it.
 */
using System.Collections.Generic;
using System.Linq;
using Utilities.Extensions;
namespace Service.Export.ExportService.Android.DataConvert
{
    class ConvertSocialAttachment : ConvertBase
    {
        internal override List<object> ConvertToExportToPCModel(List<object> list)
        {
            List<DownloadModel> model = new List<DownloadModel>();
            // The foreach casts each item to string, so a non-string element throws
            // InvalidCastException and aborts the conversion.
            foreach (string url in list)
            {
                model.Add(new DownloadModel()
                {
                    FileName = url.GetFileName(),
                    DownloadUrl = url
                });
            }
            // Returned as objects to match the base signature, in the same order as the input
            // URLs.
            return model.OfType<object>().ToList();
        }

        /// <summary>
        /// Social app attachments are only exported to the computer; none are sent to the device.
        /// </summary>
        internal override List<object> ConvertToExportToDeviceModel(List<object> list)
        {
            return new List<object>();
        }
    }
}
