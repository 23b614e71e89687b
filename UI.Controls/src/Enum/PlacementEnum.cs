using System;

namespace UI.Controls.Enum
{
    /// <summary>
    /// popup 弹框位置
    /// </summary>
    public enum PlacementEnum
    {
        /// <summary>
        /// 中心位置（支持位移）
        /// </summary>
        Center = 0,
        /// <summary>
        /// 正上方
        /// </summary>
        Top,
        /// <summary>
        /// 正上方居中
        /// </summary>
        TopCenter,
        /// <summary>
        /// 左侧
        /// </summary>
        Left,
        /// <summary>
        /// 左侧居中
        /// </summary>
        LeftCenter,
        /// <summary>
        /// 右侧
        /// </summary>
        Right,
        /// <summary>
        /// 右侧居
        /// </summary>
        RightCenter,
        /// <summary>
        /// 下方
        /// </summary>
        Bottom,
        /// <summary>
        /// 下方居中
        /// </summary>
        BottomCenter
    }
}
