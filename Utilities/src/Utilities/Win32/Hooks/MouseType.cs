/*
 * Internal list of mouse event kinds, where None is 0 and the default.
 */
using Utilities.Win32;

namespace Utilities.Win32.Hooks
{
    /// <summary>
    /// 定义鼠标的事件类型。
    /// </summary>
    enum MouseType
    {
        None,
        Enter,
        Down,
        Move,
        Leave,
        Up,
    }

}
