using Module.Base.Model.DataDisplayed;
using Service.Android.Rom.Model;

namespace Module.Extract.Model.Phone
{
    /// <summary>
    /// The broken-phone route's state: the data types chosen on its first page, the firmware
    /// checked on the brand page and the path the download page saved it to.
    /// </summary>
    public class PhoneParameter
    {
        public DataCategoryBase CategoryRoot { get; set; }

        public SamRomModel SamRomModel { get; set; }

        public string romPath { get; set; }
    }
}
