using Core.Google.AndroidBackup;
using Core.Google.AndroidBackup.Models;
using Core.Google.Data.Model.user;
using Module.Extract.Enums;
using Project.Enums.Data;
using Service.Export.Model.SocailModel;
using Service.Google.Enums;
using Service.Google.Model;
using System.Collections.Generic;

namespace Module.Extract.Model.Google
{
    /// <summary>
    /// The Google route's state: the data types chosen on its home page, the signed-in accounts
    /// (cloud, Android backup, WhatsApp backup), the backup or device chosen, and what the transfer
    /// page hands on to the service.
    /// </summary>
    public class GoogleParameter
    {
        public List<DataType> SelectTypeList { get; set; } = new List<DataType>();

        public CloudLoginInfoModel CloudInfo { get; set; }

        public GoogleMobileService GoogleBankupUserinfo { get; set; }

        public DeviceModel SelectAndroidDevice { get; set; }

        public string Account { get; set; }

        public string Password { get; set; }

        public bool IsLogin { get; set; }

        public List<InfoModel> WhatAppData { get; set; }

        public InfoModel CurrentGoogleBackup { get; set; }

        public SocialDetailModel socialDetailModel { get; set; }

        public ExtractDataType extractType { get; set; }

        public TransferType transferType { get; set; }

        public Dictionary<DataCategory, List<object>> TransferData { get; set; }

        public string singleExportDataFormat { get; set; }

        public bool isBack { get; set; }
    }
}
