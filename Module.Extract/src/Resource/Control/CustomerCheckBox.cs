using System.Windows.Controls;

namespace Module.Extract.Resource.Control
{
    /// <summary>
    /// The check box of the Google backup home page's choices.
    /// </summary>
    public class CustomerCheckBox : CheckBox
    {
    }
}
