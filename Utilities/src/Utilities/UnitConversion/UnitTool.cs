using System;

namespace Utilities.UnitConversion
{
    public static class UnitTool
    {
        /// <summary>
        /// The size in the largest binary unit that keeps the number at 1 or more, e.g. "1.5 GB".
        /// </summary>
        public static string GetFileSizeString(this long size, int precision = 2)
        {
            double value = Scale(size, out UnitType unit);
            return Math.Round(value, precision).ToString("0." + new string('#', Math.Max(precision, 0))) + " " + unit;
        }

        /// <summary>
        /// The capacity as it is sold: the scaled size rounded up to a power of two (e.g. 59.6 GB gives 64 and GB).
        /// </summary>
        public static string GetStorageStandard(long size, out UnitType unitType)
        {
            double value = Scale(size, out unitType);
            if (value <= 1)
                return Math.Round(value).ToString();
            long standard = 1;
            while (standard < value)
                standard *= 2;
            if (standard == 1024 && unitType < UnitType.TB)
            {
                unitType++;
                standard = 1;
            }
            return standard.ToString();
        }

        private static double Scale(long size, out UnitType unit)
        {
            double value = size;
            unit = UnitType.B;
            while (value >= 1024 && unit < UnitType.TB)
            {
                value /= 1024;
                unit++;
            }
            return value;
        }
    }
}
