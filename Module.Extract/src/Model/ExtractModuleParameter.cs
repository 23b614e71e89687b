using Module.Base.Model.Parameter;
using Module.Extract.Model.Google;
using Module.Extract.Model.Phone;
using Module.Extract.Model.SIM;
using Project.AndroidData.Connect;

namespace Module.Extract.Model
{
    /// <summary>
    /// State carried between the pages of the extract module: one part per route (Google backups,
    /// SIM card, broken phone), the device chosen for a transfer and the tracking label of the
    /// selected data types.
    /// </summary>
    public class ExtractModuleParameter : ModuleParameterBase
    {
        public GoogleParameter googleParameter { get; set; } = new GoogleParameter();

        public SIMParameter sIMParameter { get; set; } = new SIMParameter();

        public PhoneParameter phoneParameter { get; set; } = new PhoneParameter();

        public AdbDevice _currentDevice { get; set; }

        public string SelectedTypeString { get; set; }
    }
}
