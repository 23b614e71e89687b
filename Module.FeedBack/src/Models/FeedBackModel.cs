using Prism.Commands;
using System.Windows.Media;

namespace Module.FeedBack.Models
{
    /// <summary>
    /// One file in the feedback dialog's list: what it is, its commands (remove from the list, show in
    /// Explorer) and whether its upload was accepted.
    /// </summary>
    public class FeedBackModel
    {
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public long FileSize { get; set; }
        public ImageSource FileImage { get; set; }
        public DelegateCommand CancelCommand { get; set; }
        public DelegateCommand FindFileCommand { get; set; }
        public bool IsUploadSuccess { get; set; }
    }
}
