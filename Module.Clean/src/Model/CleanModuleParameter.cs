using Module.Base.Model.DataDisplayed;
using Module.Base.Model.Parameter;
using System.Collections.Generic;

namespace Module.Clean.Model
{
    /// <summary>
    /// State handed from page to page in the clean flow: the device chosen on the connected page, the
    /// categories chosen on the data page, and what the cleaning page did with them.
    /// </summary>
    public class CleanModuleParameter : ModuleParameterBase
    {
        public string SerialNumber { get; set; }

        public string DeviceName { get; set; }

        /// <summary>
        /// The chosen categories joined by commas, as the tracking events name them.
        /// </summary>
        public string CleanType { get; set; }

        public List<DataCategoryBase> SelectCleanData { get; set; } = new List<DataCategoryBase>();

        /// <summary>
        /// Bytes freed by the items that were cleaned.
        /// </summary>
        public long SuccessSize { get; set; }

        /// <summary>
        /// Items chosen for cleaning.
        /// </summary>
        public int TotalCount { get; set; }
    }
}
