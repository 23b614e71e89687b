/*
 * Holds the display data for one chat message: text, type, time, sender side, attachment paths and
 * icon. Images are resolved on first read. The icon comes from IconPath via IconBytes. The
 * attachment picture comes from the thumbnail, then from the attachment file, then from a default
 * chosen by message type and side. The owning chat fills these properties after construction and
 * listens to the message's selection event.
 */
using Resource;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Utilities;
using Utilities.Extensions;
using Utilities.ThreadInvoke;
using Utilities.WPF.Photo;
using ResourceManager = Resource.Utilities.ResourceManager;

namespace Service.Export.Model.SocailModel
{
    /// <summary>
    /// One message as shown in an exported chat; it is selectable so each message can be checked on
    /// its own.
    /// </summary>
    public class SocialMsgModel : SelectableBase
    {
        #region MEMBER
        /// <summary>
        /// 聊天时间(格式化字符串)
        /// </summary>
        private string msgDateStr;

        /// <summary>
        /// 是否展示聊天时间行 -- 时间差大于1分钟展示
        /// </summary>
        private bool isShowDate;

        /// <summary>
        /// 计算偏移使用，不用来显示
        /// </summary>
        private bool isSend;

        private byte[] iconBytes;

        private ImageSource iconImage;

        /// <summary>
        /// 附件图片显示
        /// </summary>
        private ImageSource msgImage;

        /// <summary>
        /// 聊天详细内容文本
        /// </summary>
        private string msgText;

        private MsgTypeEnum msgType;

        /// <summary>
        /// gif消息
        /// </summary>
        private string gifImage;
        #endregion

        #region PROPERTY
        /// <summary>
        /// 聊天时间(格式化字符串)
        /// </summary>
        public string MsgDateStr
        {
            get
            {
                if (string.IsNullOrEmpty(msgDateStr))
                {
                    // Falls back to the default, culture-dependent string of MsgDatetime and
                    // caches it, so later changes to MsgDatetime are not reflected.
                    msgDateStr = MsgDatetime.ToString();
                }

                return msgDateStr;
            }
            set
            {
                SetProperty(ref msgDateStr, value);
            }
        }

        /// <summary>
        /// 是否展示聊天时间行 -- 时间差大于1分钟展示
        /// </summary>
        public bool IsShowDate
        {
            get
            {
                return isShowDate;
            }
            set
            {
                SetProperty(ref isShowDate, value);
            }
        }

        /// <summary>
        /// 计算偏移使用，不用来显示
        /// </summary>
        public bool IsSend
        {
            get
            {
                return isSend;
            }
            set
            {
                SetProperty(ref isSend, value);
            }
        }

        public byte[] IconBytes
        {
            get
            {
                // The bytes are read from IconPath once, and only when the path is set and the
                // file exists; otherwise null is returned and the read is tried again next time.
                if (iconBytes == null)
                {
                    if (!string.IsNullOrEmpty(IconPath) && IconPath.IsExistsFile())
                    {
                        iconBytes = ImageHelper.GetBitmapSourceBytes(IconPath);
                    }
                }
                return iconBytes;
            }
            set
            {
                iconBytes = value;
            }
        }

        public string IconPath { get; internal set; }

        public ImageSource IconImage
        {
            get
            {
                // A decoded icon is cached; with no bytes the default head is returned and nothing
                // is cached.
                if (iconImage != null)
                {
                    return iconImage;
                }
                else
                {
                    if (IconBytes != null)
                    {
                        FunctionInvoke.InvokeByMainThread(() =>
                        {
                            iconImage = ImageHelper.GetBitMapSource(IconBytes);
                        });
                        return iconImage;
                    }
                    else
                    {
                        return DefultHead;
                    }
                }
            }
            set
            {
                SetProperty(ref iconImage, value);
            }
        }

        /// <summary>
        /// 附件图片显示
        /// </summary>
        public ImageSource MsgImage
        {
            get
            {
                if (msgImage != null)
                {
                    return msgImage;
                }
                // 缩略图
                if (!string.IsNullOrEmpty(AttachThumbUri) && AttachThumbUri.IsExistsFile())
                {
                    // The thumbnail is tried first; if it is missing or decoding yields null, the
                    // attachment file itself is tried next.
                    FunctionInvoke.InvokeByMainThread(() =>
                    {
                        msgImage = ImageHelper.GetSMSAttaThumbnailData(AttachThumbUri);
                    });
                    if (msgImage != null)
                    {
                        return msgImage;
                    }
                }

                if (!string.IsNullOrEmpty(AttachUri) && AttachUri.IsExistsFile())
                {
                    FunctionInvoke.InvokeByMainThread(() =>
                    {
                        msgImage = ImageHelper.GetSMSAttaThumbnailData(AttachUri);
                    });
                    if (msgImage != null)
                    {
                        return msgImage;
                    }
                }
                // Defaults by type; location pins use the right-hand image for sent messages and
                // the left-hand one for received messages, matching the side given by IsSend.
                switch (msgType)
                {

                    case MsgTypeEnum.Image:
                    case MsgTypeEnum.ImageRemark:
                        return DefultImage;
                    case MsgTypeEnum.Video:
                    case MsgTypeEnum.VideoRemark:
                        return DefultVideo;
                    case MsgTypeEnum.Location:
                        if (IsSend)
                        {
                            return DefultLocation_R;
                        }
                        else
                        {
                            return DefultLocation_L;
                        }
                    case MsgTypeEnum.File:
                    default:
                        return DefultFile;
                }
            }
            set
            {
                SetProperty(ref msgImage, value);
            }
        }

        /// <summary>
        /// 聊天详细内容文本
        /// </summary>
        public string MsgText
        {
            get { return msgText; }
            set { SetProperty(ref msgText, value); }
        }

        public byte[] MsgBytes { get; internal set; } = null;
        public MsgTypeEnum MsgType
        {
            get
            {
                return msgType;
            }
            set
            {
                SetProperty(ref msgType, value);
            }
        }

        public string VideoImage
        {
            get
            {
                return gifImage;
            }
            set
            {
                SetProperty(ref gifImage, value);
            }
        }

        public string AttachUri { get; internal set; }

        public string AttachThumbUri { get; internal set; }
        /// <summary>
        /// 格式化前的消息时间(20120202 102033
        /// </summary>
        public double MsgSendDate { get; set; }

        public DateTime MsgDatetime { get; set; }

        /// <summary>
        /// 语音/视频通话类型
        /// </summary>
        public Project.Enums.SocialApp.CallEnum CallType { get; set; }

        /// <summary>
        /// 视频或音频时长
        /// </summary>
        public int Duration { get; internal set; }
        /// <summary>
        /// 联系人多个时
        /// </summary>
        public int VcardCount { get; private set; }

        public string AttachFileName { get; internal set; }

        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public SocialMsgModel()
        {

        }


        internal void CreateWhatsAppVcard(string attachVcardName)
        {
            // Names joined by the separator are treated as a list whose first element is skipped;
            // attachVcardName must not be null.
            if (attachVcardName.Contains("_$!<Name-Separator>!$_"))
            {
                string result = "";
                //只显示前两个，剩下的用Etc代替
                string[] vacrds = attachVcardName.Split(new string[] { "_$!<Name-Separator>!$_" }, StringSplitOptions.None);
                if (vacrds.Length > 1)
                {
                    // Example: "X<sep>A<sep>B<sep>C" splits into 4 parts; i = 1 and 2 add "A, "
                    // and "B, ", the loop stops at i = 3, and VcardCount becomes 3.
                    for (int i = 1; i < vacrds.Length; i++)
                    {
                        if (i >= 3)
                        {
                            break;
                        }
                        result += vacrds[i] + ", ";
                    }
                    VcardCount = vacrds.Length - 1;
                }

                // The trailing ", " is trimmed to give "A, B". The Etc text is added only when
                // there are more than two contacts, and then the Contacts text formatted with the
                // count.
                MsgText = result.TrimEnd(' ').TrimEnd(',') + " " + (VcardCount > 2 ? ResourceManager.GetResourceValue("SocialDetail_Etc") : "") + " " + ResourceManager.GetResourceValue("SocialDetail_Contacts").Format(VcardCount);
            }
            else
            {
                // Without the separator the whole name is shown as a single contact.
                MsgText = ResourceManager.GetResourceValue("SocialDetail_Contact").Format(attachVcardName);
            }
        }

        internal void CreateViberVcard(string msgText)
        {
            // Viber contacts use the same single-contact text, filled with the raw message text.
            MsgText = ResourceManager.GetResourceValue("SocialDetail_Contact").Format(msgText);
        }
    }
}
