/*
 * Carries the options for a device recovery run: deep-scan and root flags, a tracking source, the
 * device number, and the chosen categories and items.
 */
using Module.Base.Model.DataDisplayed;
using Module.Base.Model.Parameter;
using Project.Enums.Data;
using System.Collections.Generic;

namespace Module.Recover.Model.Device
{
    public class DeviceRecoverParameter : ModuleParameterBase
    {
        /// <summary>
        /// 是否深度扫描
        /// </summary>
        public bool IsDeepRecover { get; set; }

        public bool IsRooted { get; set; }

        public string TrackingFrom { get; set; }

        public bool IsRootedFailed { get; set; }

        public bool IsNeedReadData { get; set; }

        public string DeviceNumber { get; set; }
        public List<DataCategoryBase> SelectedCategorys { get; set; }

        public Dictionary<DataCategory, List<object>> SelectedData { get; set; }

        /// <summary>
        /// Both collections start empty rather than null, so callers can add to them or enumerate
        /// them without checking.
        /// </summary>
        public DeviceRecoverParameter()
        {
            SelectedCategorys = new List<DataCategoryBase>();
            SelectedData = new Dictionary<DataCategory, List<object>>();
        }
    }
}
