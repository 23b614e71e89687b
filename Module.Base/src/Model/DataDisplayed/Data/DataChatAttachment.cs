/*
 * Gives an attachment entry in the file-based data tree a typed attachment kind.
 */
using System;
using Project.Enums.SocialApp;

namespace Module.Base.Model.DataDisplayed.Data
{
    public class DataChatAttachment : DataFileBase
    {
        public AttachmentType Type { get; set; }
    }

}
