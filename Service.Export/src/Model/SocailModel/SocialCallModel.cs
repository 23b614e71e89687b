/*
 * Builds one selectable call-log row from any of three source record types. It copies the contact
 * ID, phone number, timestamp, duration and name, and derives a CallEnum call type. Each
 * constructor stores its source in its own private field and leaves the other two null. The raw
 * timestamp is kept in CallDate and the converted DateTime in CallDatetime. The display string
 * falls back lazily to CallDatetime when unset, and the name falls back to PhoneNumber.
 */
using Project.DB.WhatsApp.Model;
using Project.Enums.SocialApp;
using System;
using calriVio.DB.Line.Model;
using Project.DB.WhatsApp;

namespace Service.Export.Model.SocailModel
{
    public partial class SocialCallModel : SelectableBase
    {

        #region Construct

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="whatsApp"></param>
        public SocialCallModel(WACallModel whatsApp)
        {
            this._whatsApp = whatsApp;
            this.callType = CheckCallType(_whatsApp);
            this.contactID = _whatsApp.JidString;
            this.PhoneNumber = _whatsApp.JidContact;
            this.CallDate = _whatsApp.CallDate;
            // The converted DateTime backs both CallDatetime and DatetimeStr, so the display
            // string is fixed here instead of being derived on first read.
            this.CallDatetime = Utilities.TimeStamp.TimeStampConverter.GetDateTimeFromTimeStamp2001(_whatsApp.CallDate);
            this.DatetimeStr = Utilities.TimeStamp.TimeStampConverter.GetDateTimeFromTimeStamp2001(_whatsApp.CallDate).ToString();
            HeadPath = _whatsApp.HeadPath;
            this.Duration = _whatsApp.Duration;
            this.FullName = _whatsApp.FullName;
        }


        public SocialCallModel(LineCallModel line)
        {
            this._line = line;
            this.callType = CheckCallType(_line);
            this.contactID = _line.ContactID;
            this.PhoneNumber = _line.PhoneNumber;
            this.CallDate = _line.CallDate;
            this.CallDatetime = Utilities.TimeStamp.TimeStampConverter.GetDateTimeFromTimeStamp2001(_line.CallDate);
            this.DatetimeStr = Utilities.TimeStamp.TimeStampConverter.GetDateTimeFromTimeStamp2001(_line.CallDate).ToString();
            this.Duration = _line.Duration;
            this.FullName = _line.FullName;
        }

        public SocialCallModel(WACall waCall)
        {
            // This constructor leaves DatetimeStr and HeadPath unset, so DatetimeStr is built from
            // CallDatetime on first read and HeadPath stays null.
            this._waCall = waCall;
            this.callType = CheckCallType(waCall);
            this.contactID = waCall.JidString;
            call_id = waCall.call_id;
            this.PhoneNumber = waCall.PhoneNumber;
            this.CallDate = (double)waCall.CallDate;
            // Unlike the other constructors, this one casts the timestamp to long and passes it to
            // the 1970 converter.
            this.CallDatetime = Utilities.TimeStamp.TimeStampConverter.GetDateTimeFromTimeStamp1970((long)waCall.CallDate);
            this.Duration = (float)waCall.Duration;
            // This record supplies no name, so the phone number doubles as FullName.
            this.FullName = waCall.PhoneNumber;
        }

        public string call_id { get; set; }
        private LineCallModel _line;
        private WACallModel _whatsApp;
        private WACall _waCall;

        #endregion


        #region Properties


        private string contactID;
        /// <summary>
        /// 联系人ID
        /// </summary>
        public string ContactID
        {
            get { return contactID; }
            set { SetProperty(ref contactID, value); }
        }

        private string phoneNumber;
        /// <summary>
        /// 电话号码
        /// </summary>
        public string PhoneNumber
        {
            get { return phoneNumber; }
            set { SetProperty(ref phoneNumber, value); }
        }

        /// <summary>
        ///  通话时间
        /// </summary>
        public DateTime CallDatetime { get; set; }

        /// <summary>
        /// 通话时间（时间戳）
        /// </summary>
        public double CallDate { get; set; }

        private string datetimeStr;
        /// <summary>
        /// 通话时间
        /// </summary>
        public string DatetimeStr
        {
            get
            {
                // Fills lazily from CallDatetime when nothing was assigned; an assigned empty
                // string is also replaced.
                if (string.IsNullOrEmpty(datetimeStr))
                {
                    datetimeStr = CallDatetime.ToString();
                }
                return datetimeStr;
            }
            set
            {
                SetProperty(ref datetimeStr, value);
            }
        }

        /// <summary>
        /// 通话持续的时间
        /// </summary>
        public float Duration
        {
            // Set only by the constructors; WACall durations are cast to float.
            get; private set;
        }

        private CallEnum callType;
        /// <summary>
        /// 通话类型
        /// </summary>
        public CallEnum CallType
        {
            get { return callType; }
            set { SetProperty(ref callType, value); }
        }

        private String fullName;
        /// <summary>
        /// 姓名
        /// </summary>
        public String FullName
        {
            get
            {
                // A null or empty name falls back to the phoneNumber field, so a name of "" with
                // number "555" reads as "555". Setting FullName still compares against the stored
                // name only.
                if (!string.IsNullOrEmpty(fullName))
                {
                    return fullName;
                }
                else
                {
                    return phoneNumber;
                }
            }
            set
            {
                SetProperty(ref fullName, value);
            }
        }

        /// <summary>
        /// 头像图片
        /// </summary>
        public String HeadPath { get; set; }

        #endregion

        /// <summary>
        /// 判断通话类型
        /// </summary>
        /// <param name="whatsApp"></param>
        /// <returns></returns>
        private CallEnum CheckCallType(WACallModel whatsApp)
        {
            // Example: an incoming video call that was not missed gives In_Video. An outgoing
            // video call gives Out_Video whatever IsMissed says, because IsMissed is checked only
            // for incoming calls. One of the branches always overwrites the initial Out_Audio.
            CallEnum callType = CallEnum.Out_Audio;
            if (whatsApp.IsIncoming)
            {
                if (whatsApp.IsVideo)
                {
                    callType = whatsApp.IsMissed ? CallEnum.Missed_Video : CallEnum.In_Video;
                }
                else
                {
                    callType = whatsApp.IsMissed ? CallEnum.Missed_Audio : CallEnum.In_Audio;
                }
            }
            else
            {
                callType = whatsApp.IsVideo ? CallEnum.Out_Video : CallEnum.Out_Audio;
            }
            return callType;
        }
        private CallEnum CheckCallType(WACall whatsApp)
        {
            // Same mapping as the overload above, applied to WACall records.
            CallEnum callType = CallEnum.Out_Audio;
            if (whatsApp.IsIncoming)
            {
                if (whatsApp.IsVideo)
                {
                    callType = whatsApp.IsMissed ? CallEnum.Missed_Video : CallEnum.In_Video;
                }
                else
                {
                    callType = whatsApp.IsMissed ? CallEnum.Missed_Audio : CallEnum.In_Audio;
                }
            }
            else
            {
                callType = whatsApp.IsVideo ? CallEnum.Out_Video : CallEnum.Out_Audio;
            }
            return callType;
        }
    }
}
