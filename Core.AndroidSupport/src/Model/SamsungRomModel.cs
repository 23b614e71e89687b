/*
 * Plain holder for firmware details, kept as five strings: three version values, a region and a
 * model, with no parsing or checks.
 */
using Utilities;

namespace Core.AndroidSupport.Model
{
    public class SamsungRomModel
    {
        public string PDAVersion
        {
            get;
            set;
        }

        public string CSCVersion
        {
            get;
            set;
        }

        public string MODEMVersion
        {
            get;
            set;
        }

        public string Region
        {
            get;
            set;
        }

        public string Model
        {
            get;
            set;
        }
    }
}
