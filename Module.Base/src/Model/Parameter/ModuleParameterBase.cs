using System;
using Module.Base.ViewModel.CommonControl;

namespace Module.Base.Model.Parameter
{
    /// <summary>
    /// The state a module's pages share (NavigationParameter.Parameter): the navigation bar, the
    /// transfer's outcome, and the going back and home that the page on show answers.
    /// </summary>
    public class ModuleParameterBase : NavigateParameterBase
    {
        public NavigationBarViewModel NavigationBarVM { get; set; }

        /// <summary>
        /// The feature code the module's work is counted under.
        /// </summary>
        public string Feature { get; set; }

        public bool IsTransferSuccess { get; set; }

        public bool IsTransferSkiped { get; set; }

        public ExtendParameter ExtendParameter { get; set; }

        public event Func<bool> RequestCanGoHomeEvent;

        public Action GoBackEvent;

        /// <summary>
        /// Asks the page on show whether home may be shown; with no page answering it may.
        /// </summary>
        public bool OnRequestCanGoHomeEvent()
        {
            return RequestCanGoHomeEvent?.Invoke() ?? true;
        }

        public void OnGoBackEvent()
        {
            GoBackEvent?.Invoke();
        }
    }
}
