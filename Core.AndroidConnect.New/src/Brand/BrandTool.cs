/*
 * Maps USB vendor IDs to brand names using a fixed table filled in the constructor. GetBrand takes
 * a device ID string, keeps the part after the first underscore, lowercases it and looks it up,
 * returning null when the code is not in the table.
 */
using System.Collections.Generic;

namespace Core.AndroidConnect.New.Brand
{
	//没找到代替Vid的pid,所以通过Vid对应搜索品牌
	//参考http://devices.linux-usb.org/
	public class BrandTool
	{
		/// <summary>
		/// Keys are four lowercase hex digits. Dictionary.Add throws on a duplicate key, so each
		/// vendor code may appear only once in the constructor.
		/// </summary>
		Dictionary<string, string> resDict;
		public BrandTool()
		{
			resDict = new Dictionary<string, string>();
			resDict.Add("0489", "Foxconn");
			resDict.Add("1782", "Ivvi"); 
			resDict.Add("04c5", "Fujitsu");
			resDict.Add("201e", "Haier");
			resDict.Add("2116", "KT Tech");//2116对应了2个品牌
			resDict.Add("0482", "Kyocera");
			resDict.Add("1d4d", "Pegatron");
			resDict.Add("0471", "Philips");
			resDict.Add("04da", "PMC-Sierra");
			resDict.Add("1f53", "SK Telesys");
			resDict.Add("04dd", "Sharp");
			resDict.Add("054c", "Sony");
			resDict.Add("2340", "Teleepoch");
			resDict.Add("0930", "Toshiba");
			resDict.Add("9bb5", "ViVo");
			resDict.Add("29a9", "Smartisan");
			resDict.Add("0502", "ACER");
			resDict.Add("1f3a", "ALLWINNER");
			resDict.Add("1b8e", "AMLOGIC");
			resDict.Add("0b05", "ASUS");
			resDict.Add("413c", "Dell Streak 7");
			resDict.Add("091e", "GARMIN_ASUS");
			resDict.Add("271d", "GIONEE");
			resDict.Add("18d1", "GOOGLE");
			resDict.Add("109b", "HISENSE");
			resDict.Add("0bb4", "HTC");
			resDict.Add("12d1", "HUAWEI");
			resDict.Add("24e3", "K_TOUCH"); 
			resDict.Add("17ef", "LENOVO");
			resDict.Add("2006", "LENOVOMOBILE"); 
			resDict.Add("1004", "LG");
			resDict.Add("25e3", "LUMIGON");
			resDict.Add("22b8", "MOTOROLA");
			resDict.Add("0e8d", "MediaTek");
			resDict.Add("0409", "NEC");
			resDict.Add("0955", "NVIDIA");
			resDict.Add("22d9", "OPPO");
			resDict.Add("2d95", "vivo");
			resDict.Add("2257", "OTGV");
			resDict.Add("10a9", "PANTECH");
			resDict.Add("05c6", "QUALCOMM");
			resDict.Add("2207", "ROCKCHIP");
			resDict.Add("04e8", "SAMSUNG");
			resDict.Add("0fce", "SONY_ERICSSON");
			resDict.Add("2717", "XIAOMI");
			resDict.Add("0a9d", "Xiaomi");
			resDict.Add("2916", "YOTADEVICES");
			resDict.Add("1ebf", "YULONG_COOLPAD");
			resDict.Add("19d2", "ZTE");
			resDict.Add("2a45", "MeiZu");
			resDict.Add("2a70", "OnePlus");
			resDict.Add("2ae5", "Fairphone");
			resDict.Add("2b0e", "LeShi");
			resDict.Add("29d5", "DOOV");
			resDict.Add("2b4c", "ZUK");
			resDict.Add("0fca", "BlackBerry(Priv)"); 
			resDict.Add("2c73", "360N4");
			resDict.Add("2e04", "Nokia");
			resDict.Add("2e17", "PH");
		}
		
		/// <summary>
		/// Example: "VID_12D1" splits into "VID" and "12D1", so "12d1" is looked up. Input with no
		/// underscore throws IndexOutOfRangeException, and a string such as "VID_12D1&amp;PID_1"
		/// yields "12D1&amp;PID", which finds nothing.
		/// </summary>
		public string GetBrand(string vid)
		{
			string v = vid.Split('_')[1];
			if (resDict.ContainsKey(v.ToLower()))
			{
				return resDict[v.ToLower()];
			}
			return null;
		}
	}
}
