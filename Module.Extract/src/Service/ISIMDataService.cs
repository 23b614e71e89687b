using Module.Base.Model.DataDisplayed.Data;
using System.Collections.Generic;

namespace Module.Extract.Service
{
    /// <summary>
    /// Reads the contacts stored on the SIM card of a connected Android phone.
    /// </summary>
    public interface ISIMDataService
    {
        List<DataContact> QueryContact(string deviceNumber);
    }
}
