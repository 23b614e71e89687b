/*
 * Sorts the chat list LV by the field picked in the CB combo box. Index 0 sorts by Title, and any
 * other index, including -1, sorts by ChatDateTime. Both sorts are descending.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory
{
    /// <summary>
    /// DisplayedChatView.xaml 的交互逻辑
    /// </summary>
    public partial class DisplayedChatView : UserControl
    {
        public DisplayedChatView()
        {
            InitializeComponent();
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Sort(CB.SelectedIndex == 0 ? "Title" : "ChatDateTime");
        }

        private void Sort(String name)
        {
            // Ignores any selection change raised before the control is loaded.
            if(!IsLoaded) return;
            // Clearing first keeps exactly one sort key on LV.
            LV.Items.SortDescriptions.Clear();
            LV.Items.SortDescriptions.Add(new SortDescription
            {
                PropertyName = name,
                Direction = ListSortDirection.Descending
            });
        }
    }
}
