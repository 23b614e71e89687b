/*
 * A static holder of delegate signatures rather than a Prism event: callbacks for login results, a
 * callback taking a URL, and callbacks for transfer progress, completion and errors, where the
 * error callback names the file.
 */
using Core.Google.AndroidBackup;
using Core.Google.Data.Model.user;
using System;

namespace Project.Events
{
    public static class TransferProgressEvent
    {
        public delegate void LoginGoogleResultHandle(Boolean msg,CloudLoginInfoModel cloudLoginInfoModel);
        public delegate void LoginGoogleAndroidResultHandle(bool msg, GoogleMobileService googleMobileService);
        public delegate void LoginGoogleAndroidTwoAuthHandle(String url);
        public delegate void TransferCompleteHandle(Boolean msg);
        public delegate void TransferProgressValueHandle(String msg, Double progress);
        public delegate void TransferErrorHandle(String fileName,String msg);
    }
}
