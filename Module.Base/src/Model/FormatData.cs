/*
 * Holds one data category's export format choices as a bindable list. SetDefault marks one entry
 * selected, so a view can show a preselected format.
 */
using Project.Enums.Data;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Linq;
using Utilities.Config;

namespace Module.Base.Model
{
    public class FormatData : BindableBase
    {
        private string _TypeName;
        private List<FormatModel> _FormatType;
        public string TypeName { get => _TypeName; set { SetProperty(ref _TypeName, value); } }
        public DataCategory EnumFormatType { get; set; }
        public CSecondNodeKey SettingKey { get; set; }
        public List<FormatModel> FormatType { get => _FormatType; set { SetProperty(ref _FormatType, value); } }
        public FormatData(DataCategory category)
        {
            EnumFormatType = category;
            FormatType = new List<FormatModel>();
        }
        public void SetDefault(string format)
        {
            // Matching uses exact, case-sensitive equality against strings such as ".X". When
            // nothing matches, the first entry is selected instead, and First throws if FormatType
            // is empty. SetDefault never clears IsSelected on other entries.
            FormatModel formatModel = FormatType.FirstOrDefault(p => p.FormatString.Equals(format));
            if (formatModel != null) formatModel.IsSelected = true;
            else FormatType.First().IsSelected = true;
        }
    }
}
