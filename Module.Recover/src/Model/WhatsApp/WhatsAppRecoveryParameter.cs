/*
 * Carries a WhatsApp recovery request: backup path, social detail model, connected ADB device, a
 * read-data flag and per-category transfer data.
 */
using Module.Base.Model.Parameter;
using Project.AndroidData.Connect;
using Service.Export.Model.SocailModel;
using System.Collections.Generic;
using Project.Enums.Data;

namespace Module.Recover.Model.WhatsApp
{
    public class WhatsAppRecoveryParameter : NavigateParameterBase
    {
        public string BackupPath { get; set; }

        public SocialDetailModel socialDetailModel { get; set; }


        /// <summary>
        /// No constructor creates this dictionary, so it stays null until assigned.
        /// </summary>
        public Dictionary<DataCategory, List<object>> TransferData { get; set; }

        public AdbDevice _currentDevice { get; set; }

        public bool IsNeedReadData { get; set; }
    }
}
