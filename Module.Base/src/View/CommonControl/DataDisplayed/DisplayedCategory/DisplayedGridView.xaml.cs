/*
 * Exposes ItemGridSource as a dependency property bound to the DataItems path of the DataContext.
 * It also keeps LV the same size as the grid whose SizeChanged event it handles.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory
{
    /// <summary>
    /// DisplayedGridView.xaml 的交互逻辑
    /// </summary>
    public partial class DisplayedGridView : UserControl
    {
        /// <summary>
        /// Registered without metadata, so its default is null until the binding supplies a value.
        /// </summary>
        public static readonly DependencyProperty ItemGridSourceProperty =
            DependencyProperty.Register("ItemGridSource", typeof(IEnumerable), typeof(DisplayedGridView));

        public IEnumerable ItemGridSource
        {
            set { SetValue(ItemGridSourceProperty, value); }
            get { return (IEnumerable)GetValue(ItemGridSourceProperty); }
        }

        public DisplayedGridView()
        {
            InitializeComponent();

            // A path-only binding, so it resolves against whatever DataContext the control
            // inherits or is given.
            SetBinding(ItemGridSourceProperty, "DataItems");
        }

        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Copies the sender's new size onto LV on every resize.
            LV.Height = e.NewSize.Height;
            LV.Width = e.NewSize.Width;
        }
    }
}
