/*
 * Turns call history into two shapes. For the device, ConvertToCallLog groups CallHistoryDALModel
 * records by address into one SELLEVEXCallContact each, with one History entry per call. For the
 * PC, ConvertToExportToPCModel takes both device contacts and database records, builds an
 * ECallLogModel through the matching ConvertToPCModel overload, and merges database records into
 * an existing entry with the same name. MatchCallLogType turns the device's string call type into
 * ECallLogType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DB.AndroidDataBase.Model.InfomationModel;
using Project.DB.WhatsApp.Model;
using Service.Export.Model;
using Resource.Utilities;
using Service.Export.Model.SocailModel;
using Service.Export.Enums;
using Utilities.Extensions;
using Utilities.Converts;

namespace Service.Export.ExportService.Android.DataConvert
{
    /// <summary>
    /// Converts call history between the device transfer form, one SELLEVEXCallContact per number
    /// with its history, and the PC export form, one ECallLogModel per display name.
    /// </summary>
    class ConvertCallLog : ConvertBase
    {
        internal override List<object> ConvertToExportToDeviceModel(List<object> list)
        {
            List<SELLEVEXCallContact> callLogModelList = new List<SELLEVEXCallContact>();
            List<CallHistoryDALModel> callHistoryList = new List<CallHistoryDALModel>();
            // Items of any other type are dropped, so an input with no CallHistoryDALModel gives
            // an empty list.
            foreach (var item in list)
            {
                if (item is CallHistoryDALModel model)
                {
                    callHistoryList.Add(model);
                }
            }
            callLogModelList.AddRange(ConvertToCallLog(callHistoryList));
            return callLogModelList.OfType<object>().ToList();
        }

        List<SELLEVEXCallContact> ConvertToCallLog(List<CallHistoryDALModel> list)
        {
            List<SELLEVEXCallContact> callLogModelList = new List<SELLEVEXCallContact>();
            // Groups keep the order in which each address first appears, and calls keep their
            // input order inside a group; e.g. calls from A, B, A give two contacts, A with two
            // history entries and then B with one.
            foreach (var smsModelList in list.GroupBy(p => p.Address))
            {
                // Records with a null or empty address are left out rather than grouped under an
                // empty number.
                if (!String.IsNullOrEmpty(smsModelList.Key))
                {
                    SELLEVEXCallContact model = new SELLEVEXCallContact() { CcPhoneNumber = smsModelList.Key };
                    callLogModelList.Add(model);
                    smsModelList.ToList().ForEach(p =>
                    {
                        // The date goes through ConvertDateTimeAuto with 1970 passed in and is
                        // stored as text in MM-dd-yyyy HH:mm:ss form, e.g. 03-07-2021 14:05:09.
                        SELLEVEXCallContact.Types.History history = new SELLEVEXCallContact.Types.History()
                        {
                            HPhoneNumber = p.Address,
                            HDuration = p.Duration,
                            HDateTimeString = ConvertDateTime.ConvertDateTimeAuto(p.Date, 1970).ToString("MM-dd-yyyy HH:mm:ss"),
                        };
                        model.History.Add(history);
                    });
                }
            }
            return callLogModelList;
        }


        internal override List<object> ConvertToExportToPCModel(List<object> list)
        {
            List<ECallLogModel> newList = new List<ECallLogModel>();
            foreach (var item in list)
            {
                // Device contacts are added one per item with no merging.
                if (item is SELLEVEXCallContact e1)
                {
                    newList.Add(ConvertToPCModel(e1));
                }
                else if (item is CallHistoryDALModel contact)
                {
                    var nmodel = ConvertToPCModel(contact);
                    // The match is an exact, case-sensitive name comparison, and it also finds
                    // entries built from device contacts. E.g. two records that both resolve to
                    // "Ann" give one ECallLogModel with two records.
                    var cp = newList.FirstOrDefault(p => p.Name.Equals(nmodel.Name));
                    if (cp != null)
                    {
                        cp.Records.AddRange(nmodel.Records);
                    }
                    else
                    {
                        newList.Add(nmodel);
                    }
                }
            }
            return newList.OfType<object>().ToList();
        }

        ECallLogModel ConvertToPCModel(SELLEVEXCallContact contact)
        {
            var model = new ECallLogModel();
            var name = contact.CcName;
            // Unnamed contacts share one localized label, so later unnamed database records are
            // merged into that entry by ConvertToExportToPCModel.
            if (name.IsNullOrEmpty())
            {
                name = ResourceManager.GetResourceValue("CallHistoryTxTRecovery_Item");
            }
            model.Name = name;

            var list = contact.History;
            // A null history still gives a named entry, with no records.
            if (list == null)
            {
                return model;
            }
            list.ToList().ForEach(p =>
            {
                ECallHistory item = new ECallHistory();
                item.Duration = (uint)p.HDuration;
                // A date of zero or less leaves CreateDateTime at its default value.
                if (p.HDate > 0)
                {
                    item.CreateDateTime = p.HDate.ConvertDateTimeAuto();
                }
                item.PhoneNumber = p.HPhoneNumber;
                item.Type = MatchCallLogType(p.HType);
                model.Records.Add(item);
            });
            return model;
        }

        ECallLogModel ConvertToPCModel(CallHistoryDALModel contact)
        {
            var model = new ECallLogModel();
            // GetAvailableName gets the stored name first and the address second; if the result is
            // empty, the same localized label as the device path is used.
            var name = GetAvailableName(contact.Name, contact.Address);

            if (name.IsNullOrEmpty())
            {
                name = ResourceManager.GetResourceValue("CallHistoryTxTRecovery_Item");
            }
            model.Name = name;
            // Each database record is a single call, so the entry holds one record until
            // ConvertToExportToPCModel merges others into it.
            model.Records.Add(new ECallHistory() { PhoneNumber = contact.Address, Duration = (uint)contact.Duration, CreateDateTime = contact.Date.ConvertDateTimeAuto() });

            return model;
        }

        ECallLogType MatchCallLogType(string hType)
        {
            ECallLogType type = ECallLogType.Unknown;
            // Codes "1" to "5" map to the five known types; any other value, including null, stays
            // Unknown.
            switch (hType)
            {
                case "1":
                    type = ECallLogType.InComing;
                    break;
                case "2":
                    type = ECallLogType.OutGoing;
                    break;
                case "3":
                    type = ECallLogType.InComing_Missed;
                    break;
                case "4":
                    type = ECallLogType.InComing_Refused;
                    break;
                case "5":
                    type = ECallLogType.OutGoing_Refused;
                    break;
                default:
                    break;
            }
            return type;
        }
    }
}
