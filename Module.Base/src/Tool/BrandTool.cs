/*
 * Maps a device brand string to a BrandEnum by lowercasing it and comparing it with a fixed set of
 * names. Null, empty or unlisted input gives Unknown.
 */
using Module.Base.Enums;

namespace Module.Base.Tool
{
    public class BrandTool
    {
        public static BrandEnum GetBrand(string brand)
        {
            if (string.IsNullOrEmpty(brand))
            {
                return BrandEnum.Unknown;
            }
            // ToLower uses the current culture, so "Samsung" and "SAMSUNG" both become "samsung".
            brand = brand.ToLower();
            switch (brand)
            {
                case "samsung":
                    return BrandEnum.Samsung;

                // Some names share a member: "honor" maps to Huawei and "sony_ericsson" to Sony.
                // Only exact matches count, so surrounding spaces give Unknown.
                case "huawei":
                case "honor":
                    return BrandEnum.Huawei;

                case "google":
                    return BrandEnum.Google;

                case "xiaomi":
                    return BrandEnum.Xiaomi;

                case "oneplus":
                    return BrandEnum.OnePlus;

                case "oppo":
                    return BrandEnum.OPPO;

                case "vivo":
                    return BrandEnum.Vivo;

                case "sony":
                case "sony_ericsson":
                    return BrandEnum.Sony;

                case "lg":
                    return BrandEnum.LG;

                case "motorola":
                    return BrandEnum.Motorola;
            }
            return BrandEnum.Unknown;
        }
    }
}
