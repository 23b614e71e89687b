/*
 * Declares a TextBlock subclass that adds no members or behavior of its own.
 */
using System.Windows.Controls;

namespace UI.Controls.Controls.IElement
{
    public class IColorTextBlock : TextBlock
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public IColorTextBlock()
        { 

        }
        #endregion
    }
}
