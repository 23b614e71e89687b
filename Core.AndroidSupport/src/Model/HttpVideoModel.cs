/*
 * Shapes for video data sent as JSON with DataMember names. They cover a list of videos, each
 * video's album, times, size and URLs, and an album summary with delete and import flags and an
 * item count. A further list holds ids to delete, and an upload request ties a session and an
 * album to a file name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Core.AndroidSupport.Utility;

namespace Core.AndroidSupport.Model
{      
    public class HttpVideoModelList
    {
        [DataMember( Name="list" )]
        public List<HttpVideoModel> list { get; set; }
    }

    public class HttpVideoModel
    {       
        [DataMember( Name="albumId" )]
        public string albumId { get; set; }

        public string albumName { get; set; }

        [DataMember( Name="createTime" )]
        public long createTime { get; set; }

        [DataMember( Name="duration" )]
        public double duration { get; set; }

        [DataMember( Name="id" )]
        public string id { get; set; }

        [DataMember( Name="name" )]
        public string name { get; set; }

        [DataMember( Name="size" )]
        public long size { get; set; }

        [DataMember( Name="thumbnailUrl" )]
        public string thumbnailUrl { get; set; }

        [DataMember( Name="url" )]
        public string url { get; set; }

        /// <summary>
        /// Worked out from url by HttpTools on every read; having no setter, it is never filled
        /// from incoming data.
        /// </summary>
        public string extension 
        {
            get
            {
                return HttpTools.GetExtension(url);
            }
        }

        [DataMember( Name="downloadUrl" )]
        public string downloadUrl { get; set; }
    }

    [DataContract]
    public class HttpVideoAlbumModel
    {
        [DataMember(Name="albumId" )]
        public string albumId { get; set; }

        [DataMember( Name="canDelete" )]
        public bool canDelete { get; set; }

        [DataMember( Name="canDeleteBucket" )]
        public bool canDeleteBucket { get; set; }


        [DataMember( Name="canImport" )]
        public bool canImport { get; set; }


        [DataMember( Name="count" )]
        public int count { get; set; }


        [DataMember( Name="name" )]
        public string name { get; set; }


        [DataMember( Name="thumbnailUrl" )]
        public string thumbnailUrl { get; set; }
    }

    /// <summary>
    /// Holds the ids to delete under the delVideoData key, one object per id.
    /// </summary>
    public class HttpDeleteVideoList
    {
        [DataMember( Name="delVideoData" )]
        public List<HttpDeleteVideoModel> delVideoData { get; set; }
    }

    public class HttpDeleteVideoModel
    {
        [DataMember( Name="id" )]
        public string id { get; set; }
    }

    public class HttpUploadVideoRequest
    {
        [DataMember(Name="sessionId" )]
        public string sessionId { get; set; }

        [DataMember( Name="albumId" )]
        public string albumId { get; set; }

        [DataMember( Name="fileName" )]
        public string fileName { get; set; }
    }
}
