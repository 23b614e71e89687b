/*
 * Wraps one export format value and derives FormatString from it, so FormatData can match a stored
 * format string against the available entries.
 */
using CommonServiceLocator;
using Prism.Mvvm;
using Project.Enums.Data;
using Utilities.Config;

namespace Module.Base.Model
{
    public class FormatModel : ModelBase
    {
        private ExportFormatType format;
        public string FormatString { get; set; }
        public ExportFormatType Format
        {
            get => format;
            // FormatString is rewritten as a dot plus the enum member name. For example, a member
            // named X gives ".X".
            private set
            {
                FormatString = $".{value}";
                format = value;
            }
        }
        public FormatModel(ExportFormatType formatType)
        {
            Format = formatType;
        }
    }
}
