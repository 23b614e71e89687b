/*
 * A context menu that positions itself through a custom placement callback instead of the built-in
 * placement modes. The constructor switches Placement to Custom and attaches CallBackPlacement.
 * Each time WPF positions the popup it calls back, and the point comes from
 * PlacementTool.GetPopupPoint using the popup and target sizes, CMPlacement, CMMargin and
 * FlowDirection. CMCornerRadius and CMEffect are only stored, for the style resolved through the
 * default style key.
 */
using CustomControls.Enum;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;

namespace CustomControls.Controls
{
    public class CustomMenu : ContextMenu
    {
        public static readonly DependencyProperty CMCornerRadiusProperty =
           DependencyProperty.Register("CMCornerRadius", typeof(CornerRadius), typeof(CustomMenu)
           , new PropertyMetadata(new CornerRadius(0)));

        public static readonly DependencyProperty CMEffectProperty =
         DependencyProperty.Register("CMEffect", typeof(Effect), typeof(CustomMenu)
         , new PropertyMetadata(null));

        public static readonly DependencyProperty CMMarginProperty =
        DependencyProperty.Register("CMMargin", typeof(Thickness), typeof(CustomMenu)
        , new PropertyMetadata(new Thickness(0, 0, 0, 0)));

        public static readonly DependencyProperty CMPlacementProperty =
         DependencyProperty.Register("CMPlacement", typeof(PlacementEnum), typeof(CustomMenu)
         , new PropertyMetadata(PlacementEnum.Center));


        static CustomMenu()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomMenu), 
                new FrameworkPropertyMetadata(typeof(CustomMenu)));
        }

        public CustomMenu()
        {
            // Placement is set as a local value, so a Placement given in XAML overrides it; the
            // callback is then never consulted, since WPF calls it only in Custom mode.
            this.Placement = PlacementMode.Custom;
            this.CustomPopupPlacementCallback += CallBackPlacement;
        }

        private CustomPopupPlacement[] CallBackPlacement(Size popupSize, Size targetSize, Point offset)
        {
            // Returns a single candidate. WPF takes its point relative to the target's top-left
            // corner, and PopupPrimaryAxis.None gives no preferred axis along which to shift the
            // popup if it would leave the screen.
            CustomPopupPlacement[] cpp = new CustomPopupPlacement[1];
            Point p = PlacementTool.GetPopupPoint(popupSize, targetSize, CMPlacement, CMMargin, FlowDirection);
            cpp[0] = new CustomPopupPlacement(p, PopupPrimaryAxis.None);
            return cpp;
        }

        public CornerRadius CMCornerRadius
        {
            get { return (CornerRadius)GetValue(CMCornerRadiusProperty); }
            set { SetValue(CMCornerRadiusProperty, value); }
        }
        public Effect CMEffect
        {
            get { return (Effect)GetValue(CMEffectProperty); }
            set { SetValue(CMEffectProperty, value); }
        }
        public Thickness CMMargin
        {
            get { return (Thickness)GetValue(CMMarginProperty); }
            set { SetValue(CMMarginProperty, value); }
        }
        public PlacementEnum CMPlacement
        {
            get { return (PlacementEnum)GetValue(CMPlacementProperty); }
            set { SetValue(CMPlacementProperty, value); }
        }
    }
}
