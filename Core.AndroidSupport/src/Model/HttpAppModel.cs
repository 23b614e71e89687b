/*
 * Data contracts for app lists, app deletion and audio albums exchanged with a device over HTTP.
 * Several properties map to JSON names that differ from their property names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;

namespace Core.AndroidSupport.Model
{
    [DataContract]
    public class HttpAppModel
    {
        [DataMember(Name = "flage")]
        public int flage { get; set; }

        /// <summary>
        /// Serialized as name.
        /// </summary>
        [DataMember(Name = "name")]
        public string appname { get; set; }

        /// <summary>
        /// Serialized as packageName.
        /// </summary>
        [DataMember(Name = "packageName")]
        public string pname { get; set; }

        [DataMember(Name = "size")]
        public int size { get; set; }

        [DataMember(Name = "thumbnailUrl")]
        public string thumbnailUrl { get; set; }

        /// <summary>
        /// Serialized as url.
        /// </summary>
        [DataMember(Name = "url")]
        public string scrPath { get; set; }

        /// <summary>
        /// The JSON member name is versionCod, spelled the same way as the property.
        /// </summary>
        [DataMember(Name = "versionCod")]
        public int versionCod { get; set; }

        [DataMember(Name = "versionName")]
        public string versionName { get; set; }

        [DataMember(Name = "downloadUrl")]
        public string downloadUrl { get; set; }

        /// <summary>
        /// Has no DataMember attribute, so data contract serializers skip it in this DataContract
        /// type.
        /// </summary>
        public Byte[] bytes { get; set; }

    }

    public class HttpAppRoot
    {
        public List<HttpAppModel> list { get; set; }

        public int start { get; set; }

    }


    /// <summary>
    /// Request for a range of apps, given by start and count.
    /// </summary>
    public class HttpRequestApkTrack
    {
        public int start { get; set; }

        public int count { get; set; }
    }
    /// <summary>
    /// Request and reply for deleting an app, identified by its package name.
    /// </summary>
    public class HttpDeleteApkTrack
    {
        public string packageName { get; set; }

    }

    public class HttpDeleteApkResultTrack
    {
        public string result { get; set; }

    }



    /// <summary>
    /// 专辑Model
    /// </summary>
    [DataContract]
    public class HttpAudioAlbumModel
    {
        [DataMember(Name = "albumId")]
        public string albumId { get; set; }

        [DataMember(Name = "canDelete")]
        public Boolean canDelete { get; set; }

        [DataMember(Name = "canDeleteBucket")]
        public Boolean canDeleteBucket { get; set; }

        [DataMember(Name = "canImport")]
        public Boolean canImport { get; set; }

        [DataMember(Name = "count")]
        public int count { get; set; }

        [DataMember(Name = "name")]
        public string name { get; set; }

        [DataMember(Name = "thumbnailUrl")]
        public string thumbnailUrl { get; set; }
    }
}
