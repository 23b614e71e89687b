/*
 * Converts contacts from the database record ContactDALModel into the device SELLEVEXContact form,
 * and from either form into the PC EContactModel form. Both PC conversions pick a display name the
 * same way: GetAvailableName over a set of name candidates, then the first phone number, then the
 * literal "Contact".
 */
using System.Collections.Generic;
using System.Linq;
using DB.AndroidDataBase.Model.InfomationModel;
using Service.Export.Model;
using Utilities.Extensions;

namespace Service.Export.ExportService.Android.DataConvert
{
    /// <summary>
    /// Converts contacts between the device SELLEVEXContact form and the PC EContactModel form, one
    /// output per input.
    /// </summary>
    class ConvertContact : ConvertBase
    {
        internal override List<object> ConvertToExportToDeviceModel(List<object> list)
        {
            List<SELLEVEXContact> contactList = new List<SELLEVEXContact>();
            // Only ContactDALModel items are converted, and other types are dropped.
            foreach (var item in list)
            {
                if (item is ContactDALModel value)
                {
                    contactList.Add(ConverToDeviceModel(value));
                }
            }
            return contactList.OfType<object>().ToList();
        }

        SELLEVEXContact ConverToDeviceModel(ContactDALModel model)
        {
            // The name and note fields are wrapped with a Value only, without a Label.
            var contact = new SELLEVEXContact
            {
                CFirstName = new SELLEVEXLabelValue() { Value = model.FirstName },
                CLastName = new SELLEVEXLabelValue() { Value = model.LastName },
                CNickName = new SELLEVEXLabelValue() { Value = model.NickName },
                CNote = new SELLEVEXLabelValue() { Value = model.Note },
            };
            // Each list is copied in order, and only when present, with Lable mapped to Label and
            // Value unchanged.
            model.PhoneNumber?.ForEach(p =>
            {
                contact.CPhoneNumber.Add(new SELLEVEXLabelValue() { Label = p.Lable, Value = p.Value });
            });

            model.EmailAddress?.ForEach(p =>
            {
                contact.CEmail.Add(new SELLEVEXLabelValue() { Label = p.Lable, Value = p.Value });
            });
            model.ImAddress?.ForEach(p =>
            {
                contact.CIM.Add(new SELLEVEXLabelValue() { Label = p.Lable, Value = p.Value });
            });
            model.WebSites?.ForEach(p =>
            {
                contact.CWebsite.Add(new SELLEVEXLabelValue() { Label = p.Lable, Value = p.Value });
            });
            return contact;
        }

        internal override List<object> ConvertToExportToPCModel(List<object> list)
        {
            List<EContactModel> countryList = new List<EContactModel>();
            // Both forms may be mixed in one input, and each item gives exactly one contact;
            // duplicates are not merged.
            foreach (var item in list)
            {
                if (item is SELLEVEXContact model)
                {
                    countryList.Add(ConvertToPCModel(model));
                }
                else if (item is ContactDALModel contact)
                {
                    countryList.Add(ConvertToPCModel(contact));
                }
            }
            return countryList.OfType<object>().ToList();
        }

        EContactModel ConvertToPCModel(SELLEVEXContact contact)
        {
            var model = new EContactModel();
            // The second candidate joins the middle, last and first names with no separator, and a
            // null part adds nothing: e.g. last "Li" and first "Wei" with no middle name give
            // "LiWei".
            var fullname = GetAvailableName(contact.CFullName?.Value, contact.CMiddleName?.Value + contact.CLastName?.Value + contact.CFirstName?.Value, contact.CNickName?.Value);
            if (fullname.IsNullOrEmpty())
            {
                // With no usable name the first phone number is used, and if that is empty too,
                // the fixed text "Contact", so FullName is never left empty.
                fullname = contact.CPhoneNumber?.FirstOrDefault()?.Value;

                if (fullname.IsNullOrEmpty())
                {
                    fullname = "Contact";
                }


            }
            model.FirstName = contact.CFirstName?.Value;
            model.MiddleName = contact.CMiddleName?.Value;
            model.LastName = contact.CLastName?.Value;
            model.FullName = fullname;



            // Only the first birthday entry is kept, as text.
            model.BirthdayString = contact.CBirthday?.FirstOrDefault()?.Value;
            model.CompanyName = contact.CCompany?.Value;
            model.CompanyDepartment = contact.CDepartment?.Value;
            model.CompanyPosition = contact.CJob?.Value;
            contact.CEmail?.ToList().ForEach(p =>
            {
                model.Email.Add(new KeyValue() { Key = p.Label, Value = p.Value });
            });
            contact.CAddress?.ToList().ForEach(p =>
            {
                // Address parts are joined with single spaces and null parts become empty strings,
                // so the gaps remain: street "1 Main", no city, region "CA" and country "US" give
                // "1 Main  CA US".
                model.FullAddresses.Add(new KeyValue() { Key = p.Label, Value = p.Street + " " + p.City + " " + p.Region + " " + p.Country });
            });
            contact.CIM?.ToList().ForEach(p =>
            {
                model.InstantMessaging.Add(new KeyValue() { Key = p.Label, Value = p.Value });
            });

            model.NickName = contact.CNickName?.Value;

            model.Note = contact.CNote?.Value;
            contact.CPhoneNumber?.ToList().ForEach(p =>
            {
                model.PhoneNumber.Add(new KeyValue() { Key = p.Label, Value = p.Value });
            });
            contact.CRelation?.ToList().ForEach(p =>
            {
                model.RelatedPerson.Add(new KeyValue() { Key = p.Label, Value = p.Value });
            });
            contact.CWebsite?.ToList().ForEach(p =>
            {
                model.Website.Add(new KeyValue() { Key = p.Label, Value = p.Value });
            });
            return model;
        }

        EContactModel ConvertToPCModel(ContactDALModel contact)
        {
            // The candidates are the stored contact name, then first plus last name joined without
            // a space, then the nickname.
            var fullname = GetAvailableName(contact.ContactName, contact.FirstName + contact.LastName, contact.NickName);

            if (fullname.IsNullOrEmpty())
            {
                fullname = contact.PhoneNumber?.FirstOrDefault()?.Value;

                if (fullname.IsNullOrEmpty())
                {
                    fullname = "Contact";
                }
            }

            // FullName is the chosen display name, while FirstName and LastName keep the raw
            // parts.
            var model = new EContactModel() { FullName = fullname, FirstName = contact.FirstName, LastName = contact.LastName, Note = contact.Note};
            // As in the device path, each list is copied only when not null, so a missing list
            // leaves the PC list empty.
            contact.EmailAddress?.ForEach(p =>
            {
                model.Email.Add(new KeyValue() { Key = p.Lable, Value = p.Value });
            });

            contact.ImAddress?.ForEach(p =>
            {
                model.InstantMessaging.Add(new KeyValue() { Key = p.Lable, Value = p.Value });
            });
            contact.PhoneNumber?.ForEach(p =>
            {
                model.PhoneNumber.Add(new KeyValue() { Key = p.Lable, Value = p.Value });
            });
            contact.WebSites?.ForEach(p =>
            {
                model.Website.Add(new KeyValue() { Key = p.Lable, Value = p.Value });
            });
            return model;
        }
    }
}
