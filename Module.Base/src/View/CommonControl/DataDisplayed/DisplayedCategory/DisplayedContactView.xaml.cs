/*
 * Keeps the contact list LV sorted by NickName. The sort is ascending when CB is checked and
 * descending otherwise. It is reapplied on load and on every CB click, and cleared on unload.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory
{
    /// <summary>
    /// DisplayedContactView.xaml 的交互逻辑
    /// </summary>
    public partial class DisplayedContactView : UserControl
    {
        public DisplayedContactView()
        {
            InitializeComponent();
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            Sort();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            LV.Items.SortDescriptions.Clear();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Sort();
        }

        private void Sort()
        {
            // Replaces any earlier sort so only NickName applies.
            LV.Items.SortDescriptions.Clear();
            LV.Items.SortDescriptions.Add(new SortDescription
            {
                PropertyName = "NickName",
                Direction = CB.IsChecked.Value ? ListSortDirection.Ascending : ListSortDirection.Descending
            });
        }
    }
}
