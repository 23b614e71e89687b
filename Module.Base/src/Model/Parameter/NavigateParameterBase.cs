using System.Linq;
using Core.Tracing;
using Core.Tracing.Enum;
using Project.Enums.Control;

namespace Module.Base.Model.Parameter
{
    /// <summary>
    /// Base of the parameters handed from page to page: it records the user's actions under the
    /// flow's tracking category.
    /// </summary>
    public class NavigateParameterBase
    {
        public EventCategory TrackingEventCategory { get; set; }

        public void SubmitAction(EventAction action)
        {
            SubmitAction(TrackingEventCategory, action, TrackingLableType.None);
        }

        public void SubmitAction(EventAction action, TrackingLableType lableType, params object[] values)
        {
            SubmitAction(TrackingEventCategory, action, lableType, values);
        }

        /// <summary>
        /// The label is the label type followed by the values, e.g. "ByWay Click Reinstall"; with
        /// TrackingLableType.None only the values.
        /// </summary>
        public void SubmitAction(EventCategory category, EventAction action, TrackingLableType lableType, params object[] values)
        {
            var parts = (values ?? new object[0]).Select(p => p?.ToString()).ToList();
            if (lableType != TrackingLableType.None)
                parts.Insert(0, lableType.ToString());
            TracingUserAction.Instance.SubmitAction(category, action, string.Join(" ", parts));
        }
    }
}
