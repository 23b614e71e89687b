/*
 * Placement choices for a popup; ElementPopupProperty defaults to Bottom. The members have no
 * explicit values, so they count from 0: Center is 0, which is also the enum's default value, and
 * None is 9.
 */
namespace CustomControls.Enum;

    public enum PlacementEnum
    {
        /// <summary>居中</summary>
        Center,
        /// <summary>顶部左边</summary>
        Top,
        /// <summary>顶部中间</summary>
        TopCenter,
        /// <summary>左边</summary>
        Left,
        /// <summary>左边中间</summary>
        LeftCenter,
        /// <summary>右边</summary>
        Right,
        /// <summary>右边中间</summary>
        RightCenter,
        /// <summary>底部</summary>
        Bottom,
        /// <summary>底部中间</summary>
        BottomCenter,
        /// <summary>无</summary>
        None
    }
