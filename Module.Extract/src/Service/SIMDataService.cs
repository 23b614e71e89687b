using Core.AndroidSupport.Data;
using Module.Base.Model.DataDisplayed.Data;
using Project.Enums.Data;
using Service.Android.Device;
using System.Collections.Generic;
using System.Linq;

namespace Module.Extract.Service
{
    /// <summary>
    /// Asks the phone's agent for its SIM contacts and turns each into a contact row; the row
    /// keeps the device's contact as its original data, which the export converts.
    /// </summary>
    public class SIMDataService : ISIMDataService
    {
        public List<DataContact> QueryContact(string deviceNumber)
        {
            var contacts = new List<DataContact>();
            string ip = AndroidDeviceTool.Instance.GetDeviceIpAddressBySerialNumber(deviceNumber);
            var device = new AndroidData(ip).GetDataService(new List<DataCategory> { DataCategory.SIMContacts });
            if (device == null)
                return contacts;
            foreach (var item in device.Contact)
            {
                var contact = new DataContact
                {
                    NickName = item.CFullName?.Value ?? item.CPhoneNumber.FirstOrDefault()?.Value,
                    OriginalData = item,
                    ItemType = DataCategory.SIMContacts
                };
                foreach (var phone in item.CPhoneNumber)
                    contact.PhoneNumber.Add(new ValueModel { Lable = phone.Label, Value = phone.Value });
                contacts.Add(contact);
            }
            return contacts;
        }
    }
}
