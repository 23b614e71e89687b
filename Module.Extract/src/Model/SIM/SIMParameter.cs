using Project.Enums.Data;
using System.Collections.Generic;

namespace Module.Extract.Model.SIM
{
    /// <summary>
    /// The SIM route's state: the phone read, whether the list page is re-entered from the result
    /// page, and the selected items handed to the export.
    /// </summary>
    public class SIMParameter
    {
        public string DeviceNumber { get; set; }

        public bool IsBack { get; set; }

        public Dictionary<DataCategory, List<object>> TransferData { get; } = new Dictionary<DataCategory, List<object>>();
    }
}
