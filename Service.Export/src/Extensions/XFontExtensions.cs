using PdfSharp.Drawing;
using PdfSharp.Fonts;

namespace Service.Export.Extensions
{
    public static class XFontExtensions
    {
        /// <summary>
        /// True when the font has a glyph for every character of the text that is not white space
        /// or a control character.
        /// </summary>
        public static bool IsSupport(this XFont font, string text)
        {
            if (string.IsNullOrEmpty(text))
                return true;
            for (int i = 0; i < text.Length; i++)
            {
                if (char.IsWhiteSpace(text[i]) || char.IsControl(text[i]))
                    continue;
                int codePoint = char.ConvertToUtf32(text, i);
                if (char.IsSurrogatePair(text, i))
                    i++;
                if (GlyphHelper.GlyphIndexFromCodePoint(codePoint, font) == 0)
                    return false;
            }
            return true;
        }
    }
}
