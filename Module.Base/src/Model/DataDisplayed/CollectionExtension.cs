using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Module.Base.Model.DataDisplayed
{
    public static class CollectionExtension
    {
        /// <summary>
        /// Adds the items one by one, in order.
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
                collection.Add(item);
        }
    }
}
