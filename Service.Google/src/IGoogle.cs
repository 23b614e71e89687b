using System;
using System.Collections.Generic;
using Project.Events;
using Core.Google.AndroidBackup;
using Core.Google.AndroidBackup.Models;
using Project.Enums.Data;
using Service.Export.Model.SocailModel;
using Service.Google.Model;
using Service.Google.Enums;

namespace Service.Google
{
    /// <summary>
    /// The contract for Google account login, Google and WhatsApp data queries, and transfer to a
    /// device or PC; results arrive through the events.
    /// </summary>
    public interface IGoogle
    {
        event TransferProgressEvent.LoginGoogleResultHandle LoginGoogleEvent;
        event TransferProgressEvent.LoginGoogleAndroidResultHandle LoginGoogleAndroidEvent;
        event TransferProgressEvent.LoginGoogleAndroidTwoAuthHandle LoginGoogleTwoAuthEvent;
        event TransferProgressEvent.TransferCompleteHandle CompleteEvent;
        event TransferProgressEvent.TransferProgressValueHandle ProgressValueEvent;
        event TransferProgressEvent.TransferErrorHandle ErrorEvent;

        event Action<WhatsAppResultCodeEnum, string> WhatsappBackupErrorEvent;
        event Action<List<InfoModel>> WhatsappBackupResultEvent;

        void LoginGoogle();
        void LoginAdnroidGoogle(string Account, string Password);
        void WhatsAppBackupLogin(string Email, string Password);
        /// <summary>
        /// T must match the type the chosen datatype returns.
        /// </summary>
        List<T> GetGoogleData<T>(GoogleDataTypeEnum datatype, string GoogleID, GoogleMobileService googleMobileService, String Parameter = "");
        List<DeviceModel> GetAndroidDevice(GoogleMobileService googleMobileService);
        SocialDetailModel GetGoogleWhatsAppData(string socialGBackupPath);
        SocialDetailModel GetAndroidWhatsAppData(string AndroirdPath);
        /// <summary>
        /// isGoogleData defaults to true, so callers sending other sources must pass false.
        /// </summary>
        void TransferDataToAndroid(string DeviceID, string SerialNumber, Dictionary<DataCategory, List<object>> Selectdata, bool isNeedDownload = false, object parameter = null, bool isGoogleData = true);
        void TransferFileToPC(ExtractDataType extractype, Dictionary<DataCategory, List<object>> Selectdata, SocialDetailModel socialDetailModel);
    }
}
