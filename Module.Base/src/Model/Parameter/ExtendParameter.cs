using Module.Base.Model.DataDisplayed;
using System.Collections.Generic;

namespace Module.Base.Model.Parameter
{
    /// <summary>
    /// What one module hands on to the pages of another: the data categories chosen and where
    /// the work comes from.
    /// </summary>
    public class ExtendParameter
    {
        public List<DataCategoryBase> SelectedCategorys { get; set; }

        public bool IsFromExtractModule { get; set; }
    }
}
