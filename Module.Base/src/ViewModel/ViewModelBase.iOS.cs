using System.Windows.Media;
using Core.Tracing.Enum;
using Project.Enums.Control;

namespace Module.Base.ViewModel
{
    /// <summary>
    /// The names the iOS modules use for the resource lookups and the dialog with its result, and the module whose
    /// events are tracked.
    /// </summary>
    public abstract partial class ViewModelBase
    {
        /// <summary>The module the user is in, as the tracking names it: the category it last submitted under.</summary>
        public static EventCategory CurrentModule => Core.Tracing.TracingUserAction.Instance.CurrentEventCategory;

        public string GetResourceStringValue(string rescourceKey) => GetResourceValue(rescourceKey);

        public Brush GetResourceBrushValue(string rescourceKey) => GetBrushValue(rescourceKey);

        public ImageSource GetResourceImageValue(string rescourceKey) => GetImageSourceValue(rescourceKey);

        public Model.DialogWindowResult OpenDialogWindowWidthResult(DialogWindowName windowName, string guid = "", bool isShowDialog = true)
            => OpenDialogWindowNew(windowName, guid, isShowDialog);
    }
}
