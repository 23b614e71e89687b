/*
 * Base for converters that turn exported item lists between device-side and PC-side models;
 * subclasses implement both directions.
 */
using System.Collections.Generic;
using Utilities.Extensions;

namespace Service.Export.ExportService.Android.DataConvert
{
    internal abstract class ConvertBase
    {
        internal abstract List<object> ConvertToExportToPCModel(List<object> list);
        internal abstract List<object> ConvertToExportToDeviceModel(List<object> list);

        /// <summary>
        /// Returns the first non-empty argument in order, or an empty string when every argument is
        /// empty.
        /// </summary>
        protected string GetAvailableName(params string[] names)
        {
            var name = "";
            foreach (var item in names)
            {
                if (!item.IsNullOrEmpty())
                {
                    name = item;
                    break;
                }
            }
            return name;
        }
    }
}
