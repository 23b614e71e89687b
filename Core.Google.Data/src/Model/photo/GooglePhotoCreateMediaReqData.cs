/*
 * Shapes the batchCreate request body: a newMediaItems list whose entries each carry a description
 * and the upload token from a finished upload.
 */
using System.Collections.Generic;

namespace Core.Google.Data.Model.photo
{
    public class SimpleMediaItem
    {
        public string uploadToken { get; set; }
    }

    public class NewMediaItemsItem
    {
        public string description { get; set; }
        public SimpleMediaItem simpleMediaItem { get; set; }
    }

    public class GooglePhotoCreateMediaReqData
    {
        public List<NewMediaItemsItem> newMediaItems { get; set; }
    }
}
