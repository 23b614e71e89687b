/*
 * Computes where a custom-placed popup should sit next to its target and scales the caller's
 * margin by the desktop DPI. GetCurrentDpiScale reads the desktop's logical pixels per inch
 * through GDI and divides by 96. GetPopupPoint multiplies every margin side by the horizontal
 * factor, then picks offsets for the requested side and text flow direction. The returned point is
 * relative to the target's top-left corner, which is how WPF reads custom placement points. A
 * placement of None yields the origin.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows;
using CustomControls.Enum;

namespace CustomControls
{
    /// <summary>
    /// 布局工具类。
    /// </summary>
    internal static class PlacementTool
    {
        /// <summary>
        /// GetDeviceCaps index for logical pixels per inch across the screen width; LOGPIXELSY
        /// below is the same index for the height.
        /// </summary>
        private const int LOGPIXELSX = 88;

        private const int LOGPIXELSY = 90;

        #region DPI

        /// <summary>
        /// 获取当前屏幕显示设置缩放值。
        /// </summary>
        /// <param name="hdc">用于DCopy的指针值。</param>
        /// <param name="nIndex">逻辑像素数(x88  y90)。</param>
        /// <returns>百分比</returns>
        [DllImport("gdi32.dll")]
        // ReSharper disable once IdentifierTypo
        // ReSharper disable once InconsistentNaming
        public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        /// <summary>
        /// 默认设定自己DPI感知。
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetProcessDPIAware();

        /// <summary>
        /// 获取桌面Copy。
        /// </summary>
        /// <param name="ptr">IntPtr.Zero为默认值</param>
        /// <returns>DCopy的指针值。</returns>
        [DllImport("user32.dll")]
        // ReSharper disable once InconsistentNaming
        private static extern IntPtr GetDC(IntPtr ptr);

        /// <summary>
        /// 释放窗口Copy。
        /// </summary>
        /// <param name="hWnd">激活的窗口指针</param>
        /// <param name="hDc">要Copy的对象指针</param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDc);

        /// <summary>
        /// 获取DPI缩放倍率值。
        /// </summary>
        /// <returns>DPI缩放倍率值。</returns>
        public static PointF GetCurrentDpiScale()
        {
            // Starts at 1,1, which means 100 percent. If a native call throws, the point is
            // returned as far as it was set: for example, a throw after X is computed returns the
            // new X with Y still 1.
            var point = new PointF(1, 1);
            try
            {
                // 默认设定自己DPI感知。
                SetProcessDPIAware();

                // 获取桌面Copy。
                var desktop = GetDC(IntPtr.Zero);

                // 获取DPI百分比
                point.X = GetDeviceCaps(desktop, LOGPIXELSX) / 96f;
                // Both axes divide by 96, the pixels per inch of 100 percent scaling, so 120 gives
                // 1.25 and 144 gives 1.5. The process is marked DPI aware first so GetDeviceCaps
                // reports the real setting rather than a virtualized 96.
                point.Y = GetDeviceCaps(desktop, LOGPIXELSY) / 96f;

                // 释放所有关联引用。
                ReleaseDC(IntPtr.Zero, desktop);
                // The screen DC from GetDC(IntPtr.Zero) is released before returning. Every call
                // repeats the DPI-aware setting, GetDC and ReleaseDC.
                return point;
            }
            catch (Exception)
            {
                // ignored
            }

            return point;
        }

        #endregion

        #region Method

        /// <summary>
        /// 获取计算布局点(不是真实的布局点Canvas.SetLeft)。
        /// </summary>
        /// <param name="popupSize">弹出框大小。</param>
        /// <param name="targetSize">悬浮对象大小。</param>
        /// <param name="placement">布局位置。</param>
        /// <param name="thickness">间距。</param>
        /// <param name="flowDirection">文字流向(用于适配多语言和RTL设计)。</param>
        /// <returns>计算布局点。</returns>
        public static System.Windows.Point GetPopupPoint(System.Windows.Size popupSize, System.Windows.Size targetSize, PlacementEnum placement,
            Thickness thickness, FlowDirection flowDirection)
        {
            #region DPI缩放 Adjusting thickness for different DPI scales

            // Only the horizontal factor is used, and it scales all four margin sides. Example: a
            // Left margin of 10 on a 150 percent display becomes 15.
            var scale = GetCurrentDpiScale().X;
            thickness = new Thickness(thickness.Left * scale, thickness.Top * scale, thickness.Right * scale,
                thickness.Bottom * scale);

            #endregion

            //获取布局点
            var resultPoint = new System.Windows.Point();
            // In every case the Top margin shifts Y upward. X is shifted by the Left margin in
            // left-to-right flow and by the Right margin in right-to-left flow, where the branches
            // return a negated X.
            switch (placement)
            {
                // Example: a 100x40 target, a 60x20 popup, zero margin and left-to-right flow give
                // X = (100-60)/2 = 20 and Y = (40-20)/2 = 10, which centres the popup over the
                // target.
                case PlacementEnum.Center:
                    if (flowDirection == FlowDirection.RightToLeft)
                    {
                        resultPoint.X = -((targetSize.Width + popupSize.Width) / 2 + thickness.Right);
                        resultPoint.Y = (targetSize.Height - popupSize.Height) / 2 - thickness.Top;
                    }
                    else
                    {
                        resultPoint.X = (targetSize.Width - popupSize.Width) / 2 - thickness.Left;
                        resultPoint.Y = (targetSize.Height - popupSize.Height) / 2 - thickness.Top;
                    }

                    break;
                // Y = -popup height puts the popup's bottom on the target's top edge, so a 20-high
                // popup gets Y = -20. In left-to-right flow the left edges line up.
                case PlacementEnum.Top:
                    if (flowDirection == FlowDirection.RightToLeft)
                    {
                        resultPoint.X = -(popupSize.Width + thickness.Right);
                        resultPoint.Y = -popupSize.Height - thickness.Top;
                    }
                    else
                    {
                        resultPoint.X = -thickness.Left;
                        resultPoint.Y = -popupSize.Height - thickness.Top;
                    }

                    break;
                // TopCenter combines Center's X with Top's Y.
                case PlacementEnum.TopCenter:
                    if (flowDirection == FlowDirection.RightToLeft)
                    {
                        resultPoint.X = -((targetSize.Width + popupSize.Width) / 2 + thickness.Right);
                        resultPoint.Y = -popupSize.Height - thickness.Top;
                    }
                    else
                    {
                        resultPoint.X = (targetSize.Width - popupSize.Width) / 2 - thickness.Left;
                        resultPoint.Y = -popupSize.Height - thickness.Top;
                    }

                    break;
                // In left-to-right flow, the popup's right edge meets the target's left edge, so a
                // 60-wide popup gets X = -60. In right-to-left flow X is just the negated Right
                // margin. Y aligns the tops.
                case PlacementEnum.Left:
                    if (flowDirection == FlowDirection.RightToLeft)
                    {
                        resultPoint.X = -thickness.Right;
                        resultPoint.Y = -thickness.Top;
                    }
                    else
                    {
                        resultPoint.X = -(popupSize.Width + thickness.Left);
                        resultPoint.Y = -thickness.Top;
                    }

                    break;
                // LeftCenter combines Left's X with Center's Y.
                case PlacementEnum.LeftCenter:
                    if (flowDirection == FlowDirection.RightToLeft)
                    {
                        resultPoint.X = -thickness.Right;
                        resultPoint.Y = (targetSize.Height - popupSize.Height) / 2 - thickness.Top;
                    }
                    else
                    {
                        resultPoint.X = -(popupSize.Width + thickness.Left);
                        resultPoint.Y = (targetSize.Height - popupSize.Height) / 2 - thickness.Top;
                    }

                    break;
                // The popup starts at the target's right edge. A 100-wide target with a Left
                // margin of 5 gives X = 95, so a positive margin pulls the popup 5 back over the
                // target.
                case PlacementEnum.Right:
                    if (flowDirection == FlowDirection.RightToLeft)
                    {
                        resultPoint.X = -(targetSize.Width + thickness.Right + popupSize.Width);
                        resultPoint.Y = -thickness.Top;
                    }
                    else
                    {
                        resultPoint.X = targetSize.Width - thickness.Left;
                        resultPoint.Y = -thickness.Top;
                    }

                    break;
                // RightCenter combines Right's X with Center's Y; for example, a target height of
                // 40 and a popup height of 20 give Y = 10.
                case PlacementEnum.RightCenter:
                    if (flowDirection == FlowDirection.RightToLeft)
                    {
                        resultPoint.X = -(targetSize.Width + thickness.Right + popupSize.Width);
                        resultPoint.Y = (targetSize.Height - popupSize.Height) / 2 - thickness.Top;
                    }
                    else
                    {
                        resultPoint.X = targetSize.Width - thickness.Left;
                        resultPoint.Y = (targetSize.Height - popupSize.Height) / 2 - thickness.Top;
                    }

                    break;
                // Y = target height minus the Top margin puts the popup's top on the target's
                // bottom edge. X is the same as for Top.
                case PlacementEnum.Bottom:
                    if (flowDirection == FlowDirection.RightToLeft)
                    {
                        resultPoint.X = -(popupSize.Width + thickness.Right);
                        resultPoint.Y = targetSize.Height - thickness.Top;
                    }
                    else
                    {
                        resultPoint.X = -thickness.Left;
                        resultPoint.Y = targetSize.Height - thickness.Top;
                    }

                    break;
                // BottomCenter combines Center's X with Bottom's Y.
                case PlacementEnum.BottomCenter:
                    if (flowDirection == FlowDirection.RightToLeft)
                    {
                        resultPoint.X = -((targetSize.Width + popupSize.Width) / 2 + thickness.Right);
                        resultPoint.Y = targetSize.Height - thickness.Top;
                    }
                    else
                    {
                        resultPoint.X = (targetSize.Width - popupSize.Width) / 2 - thickness.Left;
                        resultPoint.Y = targetSize.Height - thickness.Top;
                    }

                    break;
                // None and any unlisted value keep the zero point, so the popup's top-left sits on
                // the target's top-left and the margin has no effect.
                case PlacementEnum.None:
                default:
                    break;
            }

            return resultPoint;
        }

        #endregion
    }
}
