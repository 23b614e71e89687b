/*
 * Maps short identifier strings to brand names and answers whether a device instance string such
 * as "VID_18D1&PID_4EE7" belongs to a listed brand. InitDeviceConfig fills a source table and
 * derives a cleaned lookup table from it. GetDeviceTypeName and CheckIsAndroidDevice pull the text
 * after "vid_" out of the input with MatchVID and look it up in the cleaned table. The shared
 * singleton holds both tables, so InitDeviceConfig must run before any lookup: until then both
 * lookups return "" or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Core.AndroidSupport
{
    public class DEVICEPVID
    {
        /// <summary>
        /// Created on the first Instance call and reused afterwards.
        /// </summary>
        private static DEVICEPVID _instance = null;
        /// <summary>
        /// Source table exactly as written in InitDeviceConfig. Some keys carry invisible
        /// formatting characters, so it is never read by the lookups directly.
        /// </summary>
        private Dictionary<string, string> resDict = new Dictionary<string, string>();
        /// <summary>
        /// Lookup table built from resDict with non-ASCII characters removed from every key. It is
        /// the only table the public lookups read.
        /// </summary>
        private Dictionary<string, string> checkDict = new Dictionary<string, string>();

        private DEVICEPVID() { }

        /// <summary>
        /// Lazily creates the single instance on the first call. Every later call returns that same
        /// object and its tables.
        /// </summary>
        public static DEVICEPVID Instance()
        {
            if (_instance == null)
            {
                _instance = new DEVICEPVID();
            }
            return _instance;
        }


        /// <summary>
        /// 初始化设备标识
        /// </summary>
        public void InitDeviceConfig()
        {
            // Clearing first lets InitDeviceConfig run again without Add throwing on keys it
            // already holds. Within one run every key must still be distinct, or Add throws
            // ArgumentException.
            if (resDict != null)
            {
                resDict.Clear();
            }
            resDict.Add("0489", "Foxconn");//富士康
            resDict.Add("1782", "Ivvi");//Ivvi
            resDict.Add("04c5", "Fujitsu");//富士通
            resDict.Add("201E", "Haier");//海尔
            resDict.Add("2116", "KT Tech");//KT 科技
            resDict.Add("0482", "Kyocera");//京瓷
            resDict.Add("1d4d", "Pegatron");//和硕
            resDict.Add("0471", "Philips");//飞利浦
            resDict.Add("04da", "PMC-Sierra");//PMC-Sierra
            resDict.Add("1f53", "SK Telesys");//SK Telesys
            resDict.Add("04dd", "Sharp");//夏普
            resDict.Add("054c", "Sony");//索尼
            resDict.Add("2340", "Teleepoch");//天珑
            resDict.Add("0930", "Toshiba");//东芝
            resDict.Add("9bb5", "ViVo");//移动 ViVo
            resDict.Add("29a9", "Smartisan");//锤子科技

            resDict.Add("0502", "ACER");//宏碁
            resDict.Add("1f3a\u202C", "ALLWINNER");//全志科技
            resDict.Add("1b8e\u202C", "AMLOGIC");
            resDict.Add("0b05\u202C", "ASUS");//华硕
            resDict.Add("413c\u202C\u202C", "Dell Streak 7");//戴尔
            resDict.Add("091e", "GARMIN_ASUS");//GARMIN_ASUS
            resDict.Add("271d", "GIONEE");//金立
            resDict.Add("18d1", "GOOGLE");//谷歌
            resDict.Add("109b", "HISENSE");//海信
            resDict.Add("0bb4", "HTC");//宏达
            resDict.Add("12d1", "HUAWEI");//华为
            resDict.Add("8087", "INTEL");//英特尔
            resDict.Add("\u202D24e3", "K_TOUCH");//天语
            resDict.Add("17ef", "LENOVO");//联想
            resDict.Add("\u202D2006\u202C", "LENOVOMOBILE");//联想
            resDict.Add("1004", "LG");//LG
            resDict.Add("25e3", "LUMIGON");//鲁米
            resDict.Add("22b8", "MOTOROLA");//摩托罗拉
            resDict.Add("0e8d", "MediaTek");//联发科
            resDict.Add("0409", "NEC");//日电
            resDict.Add("0955", "NVIDIA");//辉达
            resDict.Add("22d9", "OPPO");//OPPO
            resDict.Add("2d95", "vivo");//维沃
            resDict.Add("2257", "OTGV");//OTGV
            resDict.Add("10a9", "PANTECH");//泛泰
            resDict.Add("05c6", "QUALCOMM");//高通
            resDict.Add("2207", "ROCKCHIP");//瑞芯微
            resDict.Add("04e8", "SAMSUNG");//三星
            resDict.Add("\u202D0fce", "SONY_ERICSSON");//索尼爱立信
            resDict.Add("2717", "XIAOMI");//小米
            resDict.Add("\u202D2916", "YOTADEVICES");
            resDict.Add("\u202D1ebf\u202C", "YULONG_COOLPAD");//宇龙酷派
            resDict.Add("19d2", "ZTE");//中兴

            resDict.Add("2a45","MeiZu");//MeiZu
            resDict.Add("2a70\u202C","OnePlus");//OnePlus
            resDict.Add("2ae5\u202C","Fairphone");//Fairphone
            resDict.Add("\u202D2b0e","LeShi");//乐视
            resDict.Add("29d5","DOOV");//朵唯
            resDict.Add("2b4c","ZUK");//联想品牌

            resDict.Add("0fca", "BlackBerry(Priv)");//黑莓
            resDict.Add("2c73", "360N4");//360N4
            resDict.Add("2e04","Nokia");//诺基亚
            resDict.Add("2e17", "PH");//PH
            //VIDPid级别到品牌级别的映射
            checkDict.Clear();
            // Copies each entry into checkDict after removing every character outside ASCII from
            // its key.
            foreach (var data in resDict)
            {

                byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(data.Key);
                string temp = System.Text.Encoding.Default.GetString(byteArray);
                string tempValue = !string.IsNullOrEmpty(temp) ? temp.Replace("?", "") : "";
                if (!string.IsNullOrEmpty(tempValue))
                {
                    // If two keys reduce to the same text, only one of them is kept and the other
                    // is skipped silently.
                    if (!checkDict.ContainsKey(tempValue))
                    {
                        checkDict.Add(tempValue, data.Value);
                    }
                }
            }
        }


        /// <summary>
        /// Answers by exact, case-sensitive key membership in checkDict. Null, empty input or an
        /// empty table gives false.
        /// </summary>
        private bool CheckIsExist(string VID)
        {
            if (string.IsNullOrEmpty(VID)) { return false; }
            if (checkDict == null || checkDict.Count == 0) { return false; }
            return checkDict.ContainsKey(VID);
        }

        /// <summary>
        /// Returns "" for null or empty input, an uninitialised table, or an unmatched identifier.
        /// Example: "USB\VID_12D1&amp;PID_107E" gives "12d1", which maps to "HUAWEI".
        /// </summary>
        public string GetDeviceTypeName(string VID)
        {
            if (string.IsNullOrEmpty(VID)) { return ""; }
            if (checkDict == null || checkDict.Count == 0) { return ""; }
            string matchVid = MatchVID(VID);
            if (string.IsNullOrEmpty(matchVid)) { return ""; }

            string _value = "";
            if (checkDict.ContainsKey(matchVid))
            {
                _value = checkDict[matchVid];
            }
            return _value;
        }

        /// <summary>
        /// 判断VID是否是安卓手机
        /// </summary>
        /// <param name="VID"></param>
        public bool CheckIsAndroidDevice(string VID)
        {
            // Returns true only when MatchVID extracts text that is a key of checkDict. Null and
            // empty input never reach MatchVID, whose Trim would fail on null.
            if (string.IsNullOrEmpty(VID)) { return false; }
            string matchVid = MatchVID(VID);
            if (string.IsNullOrEmpty(matchVid)) { return false; }
            if (!this.CheckIsExist(matchVid)) { return false; }

            return true;
        }

        /// <summary>
        /// Extracts the text between "vid_" and the first '&amp;', trimmed and lower-cased. The
        /// lookups are case-sensitive, so only lowercase keys can match. Returns "" when no such
        /// text is found.
        /// </summary>
        private string MatchVID(string VPID)
        {
            string _temp = "";
            string vid = VPID.Trim().ToLower();
            int idx;
            // Input that starts with "vid_" is cut at the first '&', or used whole if it has none.
            // Example: "vid_18d1&pid_4ee7" gives "vid_18d1", and removing "vid_" leaves "18d1".
            if (vid.StartsWith("vid_"))
            {
                if (vid.Contains("&"))
                {
                    idx = vid.IndexOf("&");
                    if (idx > 0)
                    {
                        _temp = vid.Substring(0, idx);
                    }
                }
                else
                {
                    _temp = vid;
                }
                if (!string.IsNullOrEmpty(_temp))
                {
                    _temp = _temp.Replace("vid_", "").Replace("0", "0");
                }
                return _temp;
            }
            // Otherwise "vid_" must appear after position 0, followed later by a '&'. Example:
            // "usb\vid_12d1&pid_107e" has idxBegin 4 and idxEnd 12, so Substring(8, 4) gives
            // "12d1". Input with no '&', or with its first '&' before "vid_", yields "".
            int idxBegin = vid.IndexOf("vid_");
            int idxEnd = vid.IndexOf("&");
            if ((idxBegin > 0) && (idxEnd > 0) && (idxEnd > idxBegin))
            {
                int idx1 = idxBegin + 4;
                int idx2 = idxEnd - idx1;
                _temp = vid.Substring(idx1, idx2);
            }
            if (!string.IsNullOrEmpty(_temp))
            {
                _temp = _temp.Replace("vid_", "").Replace("0", "0");
            }
            return _temp;
        }

    }
}
