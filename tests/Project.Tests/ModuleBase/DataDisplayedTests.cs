using System.Collections.Generic;
using System.Linq;
using Module.Base.Model.DataDisplayed;
using Module.Base.Model.DataDisplayed.Data;
using Project.Enums.Data;
using Xunit;

namespace Project.Tests.ModuleBase
{
    /// <summary>
    /// The displayed-data tree the recover and extract pages select exports from: check states passed
    /// down and up, the counts of the selection summary, and search and filter over the same items.
    /// </summary>
    public class DataDisplayedTests
    {
        private readonly DataCategoryBase category;
        private readonly DataContact alice, bob, carol;
        private readonly List<DataItemBase> changed = new List<DataItemBase>();

        public DataDisplayedTests()
        {
            _ = ModuleBaseFixture.Container;
            category = new DataCategoryBase(DataCategory.Contacts, false);
            alice = Contact("Alice", false);
            bob = Contact("Bob", true);
            carol = Contact("Carol", true);
            // Registered as DataDisplayedViewModel.RegistCategorySelectionChangeEvent does.
            category.RegistCheckChangedEvent();
            category.RegistCheckedChangedEvent(changed.Add);
        }

        private DataContact Contact(string name, bool deleted)
        {
            var contact = new DataContact { NickName = name, IsDeleted = deleted, OriginalData = name, Parent = category };
            category.Child.Add(contact);
            return contact;
        }

        [Fact]
        public void CheckingTheCategorySelectsItsItemsAndAnItemMakesItPartlyChecked()
        {
            category.IsChecked = true;
            Assert.All(category.Child, c => Assert.True(c.IsChecked));
            Assert.Equal(3, category.GetCheckedCount());
            Assert.Equal(2, category.GetDeletedCount(true));
            Assert.Equal(new object[] { "Alice", "Bob", "Carol" }, category.GetSelectedItem(false));
            Assert.Equal(new object[] { "Bob", "Carol" }, category.GetSelectedItem(true));

            bob.IsChecked = false;
            Assert.Null(category.IsChecked);
            Assert.Equal(new object[] { "Carol" }, category.GetSelectedItem(true));
            Assert.Equal(1, category.GetDeletedCount(true));

            alice.IsChecked = false;
            carol.IsChecked = false;
            Assert.False(category.IsChecked);
            Assert.Empty(category.GetSelectedItem(false));
            // The page's summary is refreshed on each change of the category's state.
            Assert.All(changed, c => Assert.Same(category, c));
            Assert.Equal(3, changed.Count);
        }

        [Fact]
        public void AnItemThatCannotBeCheckedStaysOutAndAGroupCountsItsItems()
        {
            carol.IsCheckEnabled = false;
            var album = new DataAlbum { Parent = category };
            var photo = new DataContact { Parent = album, OriginalData = "photo" };
            album.Child.Add(photo);
            category.Child.Add(album);
            category.RegistCheckChangedEvent();

            category.IsChecked = true;
            Assert.False(carol.IsChecked);
            Assert.True(photo.IsChecked);
            Assert.Equal(4, category.GetTotalCount());
            Assert.Equal(3, category.GetCheckedCount());
        }

        [Fact]
        public void SearchAndFilterNarrowTheListButNotTheCounts()
        {
            category.SearchData("car");
            Assert.Equal(new[] { carol }, category.Child);
            Assert.Equal(3, category.GetTotalCount());
            Assert.Equal(2, category.GetDeletedCount());

            category.SearchData("");
            Assert.Equal(new[] { alice, bob, carol }, category.Child);

            category.FilterData(2);
            Assert.Equal(new[] { bob, carol }, category.Child);
            category.FilterData(1);
            Assert.Equal(new[] { alice }, category.Child);
            Assert.Equal(1, category.LastListMode);
            category.ShowAllData();
            Assert.Equal(3, category.Child.Count);
        }
    }
}
