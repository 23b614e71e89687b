/*
 * Reply to the QR code request: a token that is later used to poll for the pairing device, and the
 * QR image bytes.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;

namespace Core.AndroidSupport.Model
{
    [DataContract]
    public class AdWifiQuickMarkTrack
    {
        [DataMember(Name = "token")]
        public string Token { get; set; }

        [DataMember(Name = "qr_code")]
        public Byte[] QR_Coder { get; set; }
    }
}
