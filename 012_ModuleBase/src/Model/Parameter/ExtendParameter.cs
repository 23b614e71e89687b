using System.Collections.Generic;
using Module.Base.Model.DataDisplayed;

namespace Module.Base.Model.Parameter
{
    /// <summary>
    /// What the Extract module hands to the recover pages it opens: that it opened them, and the data
    /// categories it chose.
    /// </summary>
    public class ExtendParameter
    {
        public bool IsFromExtractModule { get; set; }

        public List<DataCategoryBase> SelectedCategorys { get; set; }
    }
}
