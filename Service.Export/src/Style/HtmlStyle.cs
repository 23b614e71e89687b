/*
 * Builds the CSS text for exported HTML pages from a fixed table of selector rules.
 * CreateHtmlStyle fills a dictionary that maps each selector to an HtmlStyleModel holding that
 * rule's property-to-value pairs. GetHtmlStyle then turns each entry into one CSS block, and
 * HtmlStyleModel.ConvertPropertyToString writes the declarations inside it. Nothing is cached:
 * every call rebuilds the whole table and returns the same text. The background URLs are relative
 * paths under "img/", so they resolve against the folder of the page that embeds this stylesheet.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Service.Export.Style
{
    public class HtmlStyle
    {
        /// <summary>
        /// Wraps each selector's declarations in braces and joins the blocks in the order the
        /// dictionary enumerates them. The padding spaces and newlines in the format are cosmetic.
        /// Worked example: "body" with background #eee becomes "body { \n background: #eee;\n \n  }
        /// \n".
        /// </summary>
        public static string GetHtmlStyle()
        {
            StringBuilder strBuilder = new StringBuilder();
            foreach (var item in new HtmlStyle().CreateHtmlStyle())
            {
                strBuilder.Append(string.Format("{0} {1} \n {2} \n  {3} \n", item.Key, "{", item.Value.ConvertPropertyToString(), "}"));
            }
            return strBuilder.ToString();
        }
        /// <summary>
        /// Each selector is a dictionary key, so Add throws ArgumentException if a selector is
        /// added twice. A property name repeated inside one model throws in the same way. To extend
        /// a rule that already exists, add to that selector's model rather than adding the selector
        /// again.
        /// </summary>
        private Dictionary<string, HtmlStyleModel> CreateHtmlStyle()
        {
            Dictionary<string, HtmlStyleModel> htmlStyle = new Dictionary<string, HtmlStyleModel>();
            // The dictionary keeps a reference to each model, not a copy. Every block must
            // therefore assign a new HtmlStyleModel before adding properties. Otherwise the new
            // properties would also land in the previous selector's rule.
            HtmlStyleModel styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("margin", "0");
            styleModel.PropertyDictionary.Add("padding", "0");
            // The font value carries its own double quotes around family names that contain
            // spaces, because ConvertPropertyToString writes values verbatim.
            styleModel.PropertyDictionary.Add("font", "normal 12px \"Lucida Grande\", \"Lucida Sans Unicode\", \"Arial\"");
            // Values are written exactly as given, including leading spaces such as " #333". CSS
            // ignores that whitespace.
            styleModel.PropertyDictionary.Add("color", " #333");
            htmlStyle.Add("*", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("background", "#eee");
            htmlStyle.Add("body", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("border", "none");
            styleModel.PropertyDictionary.Add("max-width", "320px");
            htmlStyle.Add("img", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("width", "640px");
            styleModel.PropertyDictionary.Add("margin", "0 auto");
            htmlStyle.Add(".wrap", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("width", "100%");
            styleModel.PropertyDictionary.Add("height", "42px");
            styleModel.PropertyDictionary.Add("background", "#3dc79c");
            styleModel.PropertyDictionary.Add("text-align", "center");
            styleModel.PropertyDictionary.Add("font-size", "18px");
            styleModel.PropertyDictionary.Add("color", "#fff");
            styleModel.PropertyDictionary.Add("font-weight", "bolder");
            styleModel.PropertyDictionary.Add("line-height", "42px");
            htmlStyle.Add(".top", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("background", "#fff");
            styleModel.PropertyDictionary.Add("padding", "18px");
            styleModel.PropertyDictionary.Add("min-height", "300px");
            styleModel.PropertyDictionary.Add("float", "left");
        
            
            htmlStyle.Add(".cont", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("width", "600px");
            styleModel.PropertyDictionary.Add("height", "32px");
            styleModel.PropertyDictionary.Add("font-size", "20px");
            styleModel.PropertyDictionary.Add("color", "#000");
            styleModel.PropertyDictionary.Add("border-bottom", "1px solid #e5e5e5");
            htmlStyle.Add(".cont h1", styleModel);
            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("font-size", "14px");
            styleModel.PropertyDictionary.Add("color", "#919191");
            // The 250px left margin moves the date text right, inside the 600px-wide heading area
            // defined by ".cont h1".
            styleModel.PropertyDictionary.Add("margin", "20px 0 0 250px");

            htmlStyle.Add(".date", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("font-size", "14px");
            styleModel.PropertyDictionary.Add("color", "#919191");
            styleModel.PropertyDictionary.Add("text-align", "center");
            styleModel.PropertyDictionary.Add("margin", "20px 0 -10px 0");
            htmlStyle.Add(".imessage", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("float", "right");
            // ".RIGHT" and ".LEFT" only set the float direction, so the page can push an element
            // to either side by class name alone.
            htmlStyle.Add(".RIGHT", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("float", "left");
            htmlStyle.Add(".LEFT", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("width", "14px");
            // The numbered groups of corner and edge classes (no suffix, "2", "3") each point at
            // their own image set in the img folder. "repeat-y" tiles the middle edge images
            // vertically, so those edges stretch with the content height.
            styleModel.PropertyDictionary.Add("background", "url(img/left_top.png) no-repeat");
            htmlStyle.Add(".left_top", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("width", "14px");
            styleModel.PropertyDictionary.Add("background", "url(img/right_top.png) no-repeat");
            htmlStyle.Add(".right_top", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("background", "url(img/right_mid.png) repeat-y");
            htmlStyle.Add(".right_mid", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("background", "url(img/left_bottom.png) no-repeat");
            htmlStyle.Add(".left_bottom", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("width", "20px");
            styleModel.PropertyDictionary.Add("height", "14px");
            styleModel.PropertyDictionary.Add("background", "url(img/right_bottom.png) no-repeat");
            htmlStyle.Add(".right_bottom", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("width", "604px");
            styleModel.PropertyDictionary.Add("float", "left");
            styleModel.PropertyDictionary.Add("margin", "12px 0 0 0");
            htmlStyle.Add(".block_table", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("max-width", "302px");
            // The trailing space in this key is copied into the output selector, where CSS ignores
            // it. Cells are capped at 302px, half of the 604px ".block_table" width.
            htmlStyle.Add(".block_table tr td ", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("width", "22px");
            styleModel.PropertyDictionary.Add("background", "url(img/left_top2.png) no-repeat right");
            htmlStyle.Add(".left_top2", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("width", "14px");
            styleModel.PropertyDictionary.Add("height", "14px");
            styleModel.PropertyDictionary.Add("background", "url(img/right_top2.png) no-repeat");
            htmlStyle.Add(".right_top2", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("background", " url(img/right_mid2.png) repeat-y right");
            htmlStyle.Add(".right_mid2", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("background", "url(img/left_bottom2.png) no-repeat left");
            styleModel.PropertyDictionary.Add("width", "22px");
            styleModel.PropertyDictionary.Add("height", "14px");
            htmlStyle.Add(".left_bottom2", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("background", "url(img/right_bottom2.png) no-repeat");
            htmlStyle.Add(".right_bottom2", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("width", "14px");
            styleModel.PropertyDictionary.Add("background", "url(img/left_top3.png) no-repeat");
            htmlStyle.Add(".left_top3", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("width", "14px");
            styleModel.PropertyDictionary.Add("background", "url(img/right_top3.png) no-repeat");
            htmlStyle.Add(".right_top3", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("background", "url(img/right_mid3.png) repeat-y");
            htmlStyle.Add(".right_mid3", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("background", " url(img/left_bottom3.png) no-repeat");
            htmlStyle.Add(".left_bottom3", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("width", "20px");
            styleModel.PropertyDictionary.Add("height", "14px");
            styleModel.PropertyDictionary.Add("background", "url(img/right_bottom3.png) no-repeat");
            htmlStyle.Add(".right_bottom3", styleModel);
            styleModel = new HtmlStyleModel();
            // The three bg_color classes differ only in background colour, and two of them also
            // set white text.
            styleModel.PropertyDictionary.Add("background", "#20a8fe");
            styleModel.PropertyDictionary.Add("color", "#fff");
            htmlStyle.Add(".bg_color", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("background", "#e9e9ed");
            htmlStyle.Add(".bg_color2", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("background", "#79eb60");
            styleModel.PropertyDictionary.Add("color", "#fff");
            htmlStyle.Add(".bg_color3", styleModel);

            styleModel = new HtmlStyleModel();
            styleModel.PropertyDictionary.Add("max-width", "200px");
            styleModel.PropertyDictionary.Add("height", "auto");
            styleModel.PropertyDictionary.Add("vertical-align", "middle");
            styleModel.PropertyDictionary.Add("margin", " 0 10px");
            // Images inside the block table get a smaller cap (200px) than the global 320px img
            // rule. Because this selector is more specific than the plain "img" rule, its
            // max-width wins.
            htmlStyle.Add(".block_table img", styleModel);
            return htmlStyle;
        }
    }

    public class HtmlStyleModel
    {
        /// <summary>
        /// Holds one rule's declarations as property name to value. Keys must be unique within a
        /// rule.
        /// </summary>
        public Dictionary<string, string> PropertyDictionary
        {
            get;
            set;
        }

        public HtmlStyleModel()
        {
            this.PropertyDictionary = new Dictionary<string, string>();
        }

        /// <summary>
        /// Emits one "name: value;" line per pair. Worked example: margin "0" and padding "0" give
        /// "margin: 0;\npadding: 0;\n". An empty dictionary yields an empty string, so GetHtmlStyle
        /// writes a block with no declarations.
        /// </summary>
        public string ConvertPropertyToString()
        {
            StringBuilder dataBuilder = new StringBuilder();
            foreach (var item in this.PropertyDictionary)
            {
                dataBuilder.Append(string.Format("{0}: {1};\n", item.Key, item.Value));
            }
            return dataBuilder.ToString();
        }
    }

}
