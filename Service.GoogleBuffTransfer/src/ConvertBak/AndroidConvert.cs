/*
 * Converts Android backup records, passed in as an untyped object, into the export models:
 * contacts, calendar events, phone and WhatsApp call logs, and SMS chats. Each public Convert
 * method casts its argument to the list type it expects and builds a new result list. It makes one
 * output item per input record, or one per group of records. Call logs and messages are grouped by
 * phone number or by first recipient, and the groups come out in the order their first record
 * appears. The methods keep no state between calls, and the shared instance is reached through
 * Instance.
 */
using Core.Google.AndroidBackup.Models;
using Core.Google.Data.Model.contact;
using Service.Export.Model.SocailModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities.TimeStamp;

namespace Service.GoogleBuffTransfer.ConvertBak
{
    public class AndroidConvert
    {
        /// <summary>
        /// Shared instance, created on the first Instance call and returned by every later call.
        /// </summary>
        private static AndroidConvert androidConvert;
        public static AndroidConvert Instance()
        {
            if (androidConvert == null)
            {
                androidConvert = new AndroidConvert();
            }
            return androidConvert;
        }

        /// <summary>
        /// Private, so instances come only through Instance.
        /// </summary>
        private AndroidConvert() { }

        /// <summary>
        /// Casts data to a list of EntryItem and maps each entry to one contact; a list of any
        /// other type makes the cast throw. Missing name parts and missing lists leave the matching
        /// fields empty or at their defaults instead of failing.
        /// </summary>
        public List<SELLEVEXContact> ConvertContact(object data)
        {
            var temp = (List<EntryItem>)data;
            var contact = new List<SELLEVEXContact>();
            foreach (var c in temp)
            {
                var iCon = new SELLEVEXContact();
                // CreateLable keeps the last non-empty value, so the full name wins and the first
                // name is used only when there is no full name: first Ann with full Ann Lee gives
                // Ann Lee, and first Ann with a null full name gives Ann.
                iCon.CFullName = CreateLable("", c.contactName?.firstName?.name, c.contactName?.fullName?.name);
                iCon.CMiddleName = CreateLable("", c.contactName?.middleName?.name);
                iCon.CFirstName = CreateLable("", c.contactName?.firstName?.name);
                iCon.CLastName = CreateLable("", c.contactName?.lastName?.name);

                // Each email, phone and website entry becomes a label/value pair, and a null label
                // is stored as an empty string.
                c.email?.ForEach(i => { iCon.CEmail.Add(new SELLEVEXLabelValue() { Label = i.label ?? "", Value = i.address }); });
                c.phoneNumber?.ForEach(i => { iCon.CPhoneNumber.Add(new SELLEVEXLabelValue() { Label = i.label ?? "", Value = i.phoneNumber ?? "" }); });
                // Every missing address part is stored as an empty string.
                c.postalAddress?.ForEach(i => { iCon.CAddress.Add(new SELLEVEXContact.Types.Address() { City = i.city?.t ?? "", AllAddress = i.formattedAddress?.t ?? "", Country = i.country?.t ?? "", PostalCode = i.postcode?.t ?? "", Region = i.region?.t ?? "", Street = i.street?.t ?? "" }); });
                // Only the value is set; the nickname gets no label.
                if (c.contactNickName != null) iCon.CNickName = new SELLEVEXLabelValue() { Value = c.contactNickName.nickName };
                c.website?.ForEach(i => { iCon.CWebsite.Add(new SELLEVEXLabelValue() { Value = i.href ?? "", Label = i.label ?? "" }); });
                // A contact carries at most one birthday entry, taken from the raw when string.
                if (c.contactBirthday != null) iCon.CBirthday.Add(new SELLEVEXLabelValue() { Value = c.contactBirthday.when ?? "" });
                contact.Add(iCon);
            }
            return contact;
        }

        /// <summary>
        /// Wraps each event in its own account, so N events give N accounts of one event each, all
        /// of type Google.
        /// </summary>
        public List<SELLEVEXCalendarAccount> ConvertCalendar(object data)
        {
            var temp = (List<Core.Google.Data.Model.calendar.EventItemsItem>)data;
            var calandard = new List<SELLEVEXCalendarAccount>();
            foreach (var c in temp)
            {
                var iCon = new SELLEVEXCalendarAccount();
                // An event with no organizer gets an empty account name.
                iCon.CaAccountName = c.organizer?.email ?? "";
                iCon.CaAccountType = "Google";
                DateTime dtStart = default(DateTime);
                DateTime dtEnd = default(DateTime);
                // A start or end whose dateTime does not parse, including a null one, falls back
                // to the event's created time. A missing start or end object leaves the DateTime
                // at its default value.
                if (c.start != null && !DateTime.TryParse(c.start.dateTime, out dtStart)) dtStart = DateTime.Parse(c.created);
                if (c.end != null && !DateTime.TryParse(c.end.dateTime, out dtEnd)) dtEnd = DateTime.Parse(c.created);
                // Takes only the whole-hour part of the local zone's offset at the current moment,
                // so a +05:30 zone gives 5.
                var Timezones = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours;
                iCon.Event.Add(new SELLEVEXCalendarAccount.Types.Event() { EAccountName = c.organizer?.email ?? "", EDescription = c.description ?? "", EEndTime = TimeStampConverter.GetTimeStampFromDate(dtEnd, Timezones), ELocation = c.location ?? "", EName = c.summary ?? "", EStartTime = TimeStampConverter.GetTimeStampFromDate(dtStart, Timezones) });
                calandard.Add(iCon);
            }
            return calandard;
        }

        /// <summary>
        /// Drops null entries, then emits one contact per distinct number with all of that number's
        /// calls as history, in input order. The name is always set to an empty string.
        /// </summary>
        public List<SELLEVEXCallContact> ConvertCallHistory(object data)
        {
            var type = data.GetType();
            var callList = (data as List<Call>).Where(i => i != null).ToList();
            var result = new List<SELLEVEXCallContact>();
            var callListGroup = callList.GroupBy(j => j.number);
            foreach (var g in callListGroup)
            {
                var sellevexCall = new SELLEVEXCallContact();
                sellevexCall.CcPhoneNumber = g.Key;
                sellevexCall.CcName = "";
                foreach (var c in g)
                {
                    var his = new SELLEVEXCallContact.Types.History();
                    his.HDate = c.date;
                    his.HDuration = c.duration;
                    his.HPhoneNumber = c.number;
                    his.HId = c.id;
                    // A raw type of 0 is stored as "1"; every other type keeps its number as text,
                    // so 3 becomes "3".
                    his.HType = c.type == 0 ? "1" : c.type.ToString();
                    sellevexCall.History.Add(his);
                }
                result.Add(sellevexCall);
            }
            return result;
        }
        /// <summary>
        /// Groups WhatsApp calls by phone number, one contact per number, and maps the enum call
        /// types onto the same text codes used by ConvertCallHistory.
        /// </summary>
        public List<SELLEVEXCallContact> ConvertWhatsAppCallHistory(object data)
        {
            var type = data.GetType();
            var callList = data as List<SocialCallModel>;
            var result = new List<SELLEVEXCallContact>();
            var callListGroup = callList.GroupBy(j => j.PhoneNumber);
            foreach (var g in callListGroup)
            {
                var sellevexCall = new SELLEVEXCallContact();
                sellevexCall.CcPhoneNumber = g.Key;
                sellevexCall.CcName = "";
                foreach (var c in g)
                {
                    var his = new SELLEVEXCallContact.Types.History();
                    his.HDate = (long)c.CallDate;
                    his.HDuration = (long)c.Duration;
                    his.HPhoneNumber = c.PhoneNumber;
                    // Every history entry gets the id 1, unlike ConvertCallHistory, which copies
                    // the source id.
                    his.HId = 1;
                    // Call types not listed leave HType unset. A WhatsApp call comes as In_, Out_
                    // or Missed_ Audio or Video.
                    switch (c.CallType)
                    {
                        // Incoming calls map to 0, outgoing calls to 2, missed calls to 1,
                        // declined calls to 3 and unknown audio calls to 5.
                        case Project.Enums.SocialApp.CallEnum.AudioIncoming:
                        case Project.Enums.SocialApp.CallEnum.In_Audio:
                        case Project.Enums.SocialApp.CallEnum.In_Video:
                            his.HType = "0";
                            break;
                        case Project.Enums.SocialApp.CallEnum.AudioOutcoming:
                        case Project.Enums.SocialApp.CallEnum.VideoOutcoming:
                        case Project.Enums.SocialApp.CallEnum.Out_Audio:
                        case Project.Enums.SocialApp.CallEnum.Out_Video:
                            his.HType = "2";
                            break;
                        case Project.Enums.SocialApp.CallEnum.AudioUnknown:
                            his.HType = "5";
                            break;
                        case Project.Enums.SocialApp.CallEnum.MissedAudioCall:
                        case Project.Enums.SocialApp.CallEnum.MissedVideoCall:
                        case Project.Enums.SocialApp.CallEnum.Missed_Audio:
                        case Project.Enums.SocialApp.CallEnum.Missed_Video:
                            his.HType = "1";
                            break;
                        case Project.Enums.SocialApp.CallEnum.DeclinedAudioCall:
                        case Project.Enums.SocialApp.CallEnum.DeclinedVideoCall:
                            his.HType = "3";
                            break;
                    }

                    sellevexCall.History.Add(his);
                }
                result.Add(sellevexCall);
            }
            return result;
        }
        /// <summary>
        /// Drops null messages, groups the rest by first recipient and builds one chat per group; a
        /// list of any other type makes the cast throw.
        /// </summary>
        public List<IMBSMSChat> ConvertMessage(object data)
        {
            var messageList = (List<Message>)data;
            var result = new List<IMBSMSChat>();
            var chatGroup = messageList.Where(i => i != null).ToList().GroupBy(j => j.recipients.FirstOrDefault());
            foreach (var c in chatGroup)
            {
                IMBSMSChat chat = new IMBSMSChat();
                // Date and type come from the group's first message in input order, which need not
                // be the newest.
                chat.CDate = c.First().date;
                chat.CMessageCount = c.Count();
                // Messages with an empty recipients list were grouped under null and get an empty
                // name.
                chat.CLastName = c.First().recipients.FirstOrDefault() ?? "";
                chat.CType = c.First().type;
                // Adds one ChatPhone per message, so a chat of three messages to the same number
                // holds three identical phone entries.
                c.ToList().ForEach(i => { chat.ChatPhone.Add(new IMBSMSChat.Types.ChatPhone() { PhoneName = i.recipients.FirstOrDefault() ?? "" }); });
                c.ToList().ForEach(i =>
                {
                    var s = new IMBSMSChat.Types.Message();
                    // A read value of 1 marks the message as read, and any other value, 0
                    // included, counts as unread. MType is always 0 and MSubName is always empty.
                    s.MName = i.body ?? ""; s.MDate = (long)i.date; s.MKindType = i.type; s.MSubName = ""; s.MRead = i.read == 1; s.MType = 0;
                    chat.SmsMessage.Add(s);
                });
                result.Add(chat);
            }
            return result;
        }
        /// <summary>
        /// Returns a pair whose Value is the last non-empty string in value. When every value is
        /// null or empty, Value is never assigned and keeps the model's default. A null label
        /// becomes an empty string.
        /// </summary>
        private SELLEVEXLabelValue CreateLable(string lable, params string[] value)
        {
            var result = new SELLEVEXLabelValue();
            result.Label = lable ?? "";
            foreach (var v in value)
            {
                if (!string.IsNullOrEmpty(v))
                {
                    result.Value = v ?? "";
                }
            }
            return result;
        }
    }
}
