/*
 * Turns feature codes and usage counters into localized display strings by looking up keys with
 * ResourceManager. GetName maps a feature code, or a toolkit kind, to a name and reports through
 * its ref argument whether it took the toolkit path. GetStatus builds a device and computer usage
 * text, and GetReminTimes builds a remaining-uses text out of a fixed total of three. GermanRG is
 * a lazily created singleton that also carries a static registration flag and a static list of
 * customer code strings.
 */
using Module.Base.Activity.Enum;
using Resource.Utilities;
using System.Collections.Generic;
using System.Diagnostics;
using Utilities.Extensions;

namespace Module.Base.Activity.Utilities
{
    public static class FeatureNameTool
	{
		/// <summary>
		/// With FeatureEnun.feature, istoolkit is set false and only the seven codes 35-001 to
		/// 35-007 give a name; any other code logs a warning and leaves the empty string. With any
		/// other enum value, istoolkit is set true and featureCode is ignored. Only fullToolkit and
		/// Toolkit give a name there; other values return the empty string without a warning.
		/// </summary>
		public static string GetName(string featureCode, FeatureEnun feateue, ref bool istoolkit)
		{
			//获取功能名称
			string value = string.Empty;
			if (feateue == FeatureEnun.feature)
			{
				istoolkit = false;
				if (featureCode == "35-001")
				{
					value = ResourceManager.GetResourceValue("DroidKip_35_001");
				}
				else if (featureCode == "35-002")
				{
					value = ResourceManager.GetResourceValue("DroidKip_35_002");
				}
				else if (featureCode == "35-003")
				{
					value = ResourceManager.GetResourceValue("DroidKip_35_003");
				}
				else if (featureCode == "35-004")
				{
					value = ResourceManager.GetResourceValue("DroidKip_35_004");
				}
				else if (featureCode == "35-005")
				{
					value = ResourceManager.GetResourceValue("DroidKip_35_005");
				}
				else if (featureCode == "35-006")
				{
					value = ResourceManager.GetResourceValue("DroidKip_35_006");
				}
			else if (featureCode == "35-007")
				{
					value = ResourceManager.GetResourceValue("DroidKip_35_007");
				}
				else
				{
					Trace.TraceWarning("Not exist featureCode.");
				}
			}
			else
			{
				istoolkit = true;
				if (feateue == FeatureEnun.fullToolkit)
				{
					value = ResourceManager.GetResourceValue("DroidKip_35_All");
				}
				else if (feateue == FeatureEnun.Toolkit)
				{
					value = ResourceManager.GetResourceValue("DroidKip_35");
				}
			}
			if (value == "")
			{
				return "";
			}

			return value;
		}
		/// <summary>
		/// A maximum of -1 means no limit for that kind. When both maxima are -1, one unlimited
		/// text is returned. When only one is -1, only the other kind's text is shown. Otherwise
		/// the device and computer texts are joined with " | ". Each text takes the plural key only
		/// when its used count is above 1, so 0 and 1 both take the singular key. Example:
		/// deviceMax 5, computerMax -1, deviceUsed 2 returns the AvaliableDevices text formatted
		/// with 2 and 5.
		/// </summary>
		public static string GetStatus(int deviceMax, int computerMax, int deviceUsed, int computerUsed)
		{
			if (deviceMax == -1 && computerMax == -1)
			{
				return ResourceManager.GetResourceValue("DroidKit_User_AvaliableCount_UnLimit");
			}
			if (deviceMax == -1)
			{
				if (computerUsed > 1)
				{
					return ResourceManager.GetResourceValue("DroidKit_User_AvaliableComputers").Format(computerUsed,computerMax);
				}
				else
				{
					return ResourceManager.GetResourceValue("DroidKit_User_AvaliableComputer").Format(computerUsed, computerMax) ;
				}
			}
			if (computerMax == -1)
			{
				if (deviceUsed > 1)
				{
					return ResourceManager.GetResourceValue("DroidKit_User_AvaliableDevices").Format(deviceUsed, deviceMax);
				}
				else
				{
					return ResourceManager.GetResourceValue("DroidKit_User_AvaliableDevice").Format(deviceUsed, deviceMax);
				}
			}
			string str;
			if (deviceUsed > 1)
			{

				str =ResourceManager.GetResourceValue("DroidKit_User_AvaliableDevices").Format(deviceUsed, deviceMax);
			}
			else
			{
				str = ResourceManager.GetResourceValue("DroidKit_User_AvaliableDevice").Format(deviceUsed, deviceMax);
			}
			string str1;
			if (computerUsed > 1)
			{
				str1 = ResourceManager.GetResourceValue("DroidKit_User_AvaliableComputers").Format(computerUsed, computerMax);
			}
			else
			{
				str1 = ResourceManager.GetResourceValue("DroidKit_User_AvaliableComputer").Format(computerUsed, computerMax);
			}
			return str+" | "+ str1;
		}
        /// <summary>
        /// Remaining uses are counted from 3. usedCount 0 gives the 3_Useing_Time text. usedCount 1
        /// gives Remaining_Times with (2, 3). usedCount 2 or 3 gives Remaining_Time with (1, 3) or
        /// (0, 3). A usedCount above 3 makes count negative and returns "--".
        /// </summary>
        public static string GetReminTimes(int usedCount)
        {
            int count = 3 - usedCount;

            if (count == 3)
                return ResourceManager.GetResourceValue("3_Useing_Time");
            else if (count == 1 || count == 0)
                return ResourceManager.GetResourceValue("Remaining_Time").Format(count, 3);
            else if (count > 1)
                return ResourceManager.GetResourceValue("Remaining_Times").Format(count, 3);
            return "--";
        }
	}

    /// <summary>
    /// rG stays null until the first GetInstance call. Creation and return both run under _lock, so
    /// concurrent first calls receive the same object.
    /// </summary>
    public class GermanRG
    {
        private static object _lock = new object();
        public static GermanRG rG;
        public static GermanRG GetInstance()
        {
            lock (_lock)
            {
                if (rG == null)
                {
                    rG = new GermanRG();
                }
                return rG;
            }
        }
		private GermanRG() { }
		/// <summary>
		/// IsRegister and CustomerCode are static, so they belong to the type rather than to the
		/// instance GetInstance returns; IsRegister starts false.
		/// </summary>
		public static bool IsRegister = false;
		/// <summary>
		/// 序列号
		/// </summary>
		public static List<string> CustomerCode = new List<string> {
	   "<CUSTOMER_CODE_001>","<CUSTOMER_CODE_002>","<CUSTOMER_CODE_003>","<CUSTOMER_CODE_004>","<CUSTOMER_CODE_005>","<CUSTOMER_CODE_006>","<CUSTOMER_CODE_007>","<CUSTOMER_CODE_008>","<CUSTOMER_CODE_009>","<CUSTOMER_CODE_010>",
	   "<CUSTOMER_CODE_011>","<CUSTOMER_CODE_012>","<CUSTOMER_CODE_013>","<CUSTOMER_CODE_014>","<CUSTOMER_CODE_015>","<CUSTOMER_CODE_016>","<CUSTOMER_CODE_017>","<CUSTOMER_CODE_018>","<CUSTOMER_CODE_019>","<CUSTOMER_CODE_020>",
	   "<CUSTOMER_CODE_021>","<CUSTOMER_CODE_022>","<CUSTOMER_CODE_023>","<CUSTOMER_CODE_024>","<CUSTOMER_CODE_025>","<CUSTOMER_CODE_026>","<CUSTOMER_CODE_027>","<CUSTOMER_CODE_028>","<CUSTOMER_CODE_029>","<CUSTOMER_CODE_030>",
	   "<CUSTOMER_CODE_031>","<CUSTOMER_CODE_032>","<CUSTOMER_CODE_033>","<CUSTOMER_CODE_034>","<CUSTOMER_CODE_035>","<CUSTOMER_CODE_036>","<CUSTOMER_CODE_037>","<CUSTOMER_CODE_038>","<CUSTOMER_CODE_039>","<CUSTOMER_CODE_040>",
	   "<CUSTOMER_CODE_041>","<CUSTOMER_CODE_042>","<CUSTOMER_CODE_043>","<CUSTOMER_CODE_044>","<CUSTOMER_CODE_045>","<CUSTOMER_CODE_046>","<CUSTOMER_CODE_047>","<CUSTOMER_CODE_048>","<CUSTOMER_CODE_049>","<CUSTOMER_CODE_050>",
	   "<CUSTOMER_CODE_051>","<CUSTOMER_CODE_052>","<CUSTOMER_CODE_053>","<CUSTOMER_CODE_054>","<CUSTOMER_CODE_055>","<CUSTOMER_CODE_056>","<CUSTOMER_CODE_057>","<CUSTOMER_CODE_058>","<CUSTOMER_CODE_059>","<CUSTOMER_CODE_060>",
	   "<CUSTOMER_CODE_061>","<CUSTOMER_CODE_062>","<CUSTOMER_CODE_063>","<CUSTOMER_CODE_064>","<CUSTOMER_CODE_065>","<CUSTOMER_CODE_066>","<CUSTOMER_CODE_067>","<CUSTOMER_CODE_068>","<CUSTOMER_CODE_069>","<CUSTOMER_CODE_070>",
	   "<CUSTOMER_CODE_071>","<CUSTOMER_CODE_072>","<CUSTOMER_CODE_073>","<CUSTOMER_CODE_074>","<CUSTOMER_CODE_075>","<CUSTOMER_CODE_076>","<CUSTOMER_CODE_077>","<CUSTOMER_CODE_078>","<CUSTOMER_CODE_079>","<CUSTOMER_CODE_080>",
	   "<CUSTOMER_CODE_081>","<CUSTOMER_CODE_082>","<CUSTOMER_CODE_083>","<CUSTOMER_CODE_084>","<CUSTOMER_CODE_085>","<CUSTOMER_CODE_086>","<CUSTOMER_CODE_087>","<CUSTOMER_CODE_088>","<CUSTOMER_CODE_089>","<CUSTOMER_CODE_090>",
	   "<CUSTOMER_CODE_091>","<CUSTOMER_CODE_092>","<CUSTOMER_CODE_093>","<CUSTOMER_CODE_094>","<CUSTOMER_CODE_095>","<CUSTOMER_CODE_096>","<CUSTOMER_CODE_097>","<CUSTOMER_CODE_098>","<CUSTOMER_CODE_099>","<CUSTOMER_CODE_100>"
	};
	}
}
