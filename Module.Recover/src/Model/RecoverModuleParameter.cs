/*
 * Gathers what the recovery module receives: the selected FunctionType, a flag and parameter for
 * arriving from the extract module, and a sub-parameter each for SD card, device and WhatsApp
 * recovery.
 */
using Module.Base.Model.Parameter;
using Module.Recover.Enums;
using Module.Recover.Model.Device;
using Module.Recover.Model.SDCard;
using Module.Recover.Model.WhatsApp;
using Project.Enums.Data;
using System.Collections.Generic;

namespace Module.Recover.Model
{
    public class RecoverModuleParameter : ModuleParameterBase
    {
        public ModuleParameterBase ExtractModuleParamwter { get; set; }

        public string TrackingSelectedCategoryString { get; set; }

        public bool IsFromExtractModule { get; set; }

        public FunctionType FuntionType { get; set; }

        public bool IsToDevice { get; set; }

        public SDCardRecoverParameter SDCardParameter { get; set; }

        public DeviceRecoverParameter DeviceRecoverParameter { get; set; }

        public WhatsAppRecoveryParameter whatsAppRecoveryParameter { get; set; }

        /// <summary>
        /// No constructor creates this dictionary, so it stays null until assigned.
        /// </summary>
        public Dictionary<DataCategory, List<object>> TransferData { get; set; }
    }
}
