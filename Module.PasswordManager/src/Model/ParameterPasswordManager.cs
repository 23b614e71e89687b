using Module.Base.Model;
using Service.iOSSupport.Model;

namespace Module.PasswordManager.Model
{
    /// <summary>
    /// The password manager's shared state: the device, the backup password the user gave (or set through this module)
    /// and how the search ended.
    /// </summary>
    public class ParameterPasswordManager : ModuleParameter
    {
        public DeviceData device { get; set; }

        /// <summary>True when this module set the backup password (the backup was not encrypted before).</summary>
        public bool IsSetDefaultPassword { get; set; }

        public string BackupPassword { get; set; }

        public bool IsProcessSuccess { get; set; }
    }
}
