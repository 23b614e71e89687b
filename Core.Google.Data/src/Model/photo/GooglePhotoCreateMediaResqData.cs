/*
 * Shapes the batchCreate response: one result per requested item, holding the upload token, a
 * status message and the created item's id, URL, MIME type, file name and metadata. Width, height
 * and creation time stay strings, so deserializing parses no numbers or dates.
 */
using System.Collections.Generic;

namespace Core.Google.Data.Model.photo
{
    public class Status
    {
        public string message { get; set; }
    }

    public class MediaMetadata
    {
        public string creationTime { get; set; }
        public string width { get; set; }
        public string height { get; set; }
    }

    public class MediaItem
    {
        public string id { get; set; }
        public string productUrl { get; set; }
        public string mimeType { get; set; }
        public MediaMetadata mediaMetadata { get; set; }
        public string filename { get; set; }
    }

    public class NewMediaItemResultsItem
    {
        public string uploadToken { get; set; }
        public Status status { get; set; }
        public MediaItem mediaItem { get; set; }
    }

    public class GooglePhotoCreateMediaRespData
    {
        public List<NewMediaItemResultsItem> newMediaItemResults { get; set; }
    }
}
