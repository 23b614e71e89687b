using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Core.BasicHttpLib.imp;
using Core.BasicHttpLib.InterfaceCommon;
using Core.BasicHttpLib.Model;
using Core.Google.Data.DriveApi.ICommon;
using Core.Google.Data.DriveApi.model;
using Core.Google.Data.Model;
using Core.Google.Data.Model.photo;
using Newtonsoft.Json;

namespace Core.Google.Data.DriveApi
{
    /// <summary>
    /// Lists the account's photo albums, photo library items and Drive files. A failed request
    /// gives null (an empty album list for AlbumList).
    /// </summary>
    public class GoogleCloudFileList : ICloudFileList
    {
        public async Task<List<AlbumData>> AlbumList(CloudUserAuth auth)
        {
            var result = new List<AlbumData>();
            string pageToken = null;
            do
            {
                var body = await Get(auth, "https://photoslibrary.googleapis.com/v1/albums?pageSize=50" + (pageToken == null ? "" : "&pageToken=" + pageToken));
                var albums = body == null ? null : JsonConvert.DeserializeObject<AlbumPage>(body);
                albums?.albums?.ForEach(p => result.Add(new AlbumData { Id = p.id, Name = p.title, Count = int.TryParse(p.mediaItemsCount, out var count) ? count : 0 }));
                pageToken = albums?.nextPageToken;
            } while (!string.IsNullOrEmpty(pageToken));
            return result;
        }

        /// <summary>
        /// Drive files in the folder pageQuery.FileId (all files when empty).
        /// </summary>
        public async Task<PageListData<ItemMetaData>> PageList(CloudUserAuth auth, PageQuery pageQuery)
        {
            var url = "https://www.googleapis.com/drive/v3/files?fields=nextPageToken,files(id,name,mimeType,size,createdTime,thumbnailLink)";
            if (!string.IsNullOrEmpty(pageQuery.FileId))
                url += "&spaces=" + (pageQuery.FileId == "appDataFolder" ? "appDataFolder" : "drive") + "&q=" + WebUtility.UrlEncode("'" + pageQuery.FileId + "' in parents");
            url += Paging(pageQuery);
            var body = await Get(auth, url);
            if (body == null)
                return null;
            var page = JsonConvert.DeserializeObject<DriveFilePage>(body);
            var datas = new List<ItemMetaData>();
            page?.files?.ForEach(p => datas.Add(new ItemMetaData
            {
                Id = p.id,
                Name = p.name,
                MimeType = p.mimeType,
                CreateTime = p.createdTime,
                Size = p.size,
                ThumbnailUrl = p.thumbnailLink,
                DownloadUrl = GoogleServer.Url("https://www.googleapis.com/drive/v3/files/" + p.id + "?alt=media")
            }));
            return new PageListData<ItemMetaData> { NextPage = page?.nextPageToken, Datas = datas };
        }

        /// <summary>
        /// Photo library items, or those of the album pageQuery.FileId.
        /// </summary>
        public async Task<PageListData<ItemMetaData>> AllMediaItemPageList(CloudUserAuth auth, PageQuery pageQuery)
        {
            string body;
            if (string.IsNullOrEmpty(pageQuery.FileId))
            {
                body = await Get(auth, "https://photoslibrary.googleapis.com/v1/mediaItems?" + Paging(pageQuery).TrimStart('&'));
            }
            else
            {
                var search = new Dictionary<string, object> { { "albumId", pageQuery.FileId } };
                if (pageQuery.Limit > 0) search["pageSize"] = pageQuery.Limit;
                if (!string.IsNullOrEmpty(pageQuery.NextPageToken)) search["pageToken"] = pageQuery.NextPageToken;
                var httpReqData = new HttpReqData { Url = GoogleServer.Url("https://photoslibrary.googleapis.com/v1/mediaItems:search"), Headers = await Headers(auth), Body = JsonConvert.SerializeObject(search) };
                var httpRespData = await ((IHttpCURD)new calriVioHttpCURD()).Post(httpReqData);
                body = httpRespData.HttpStatusCode == HttpStatusCode.OK ? httpRespData.Body : null;
            }
            if (body == null)
                return null;
            var page = JsonConvert.DeserializeObject<MediaItemPage>(body);
            var datas = new List<ItemMetaData>();
            page?.mediaItems?.ForEach(p => datas.Add(new ItemMetaData
            {
                Id = p.id,
                Name = p.filename,
                MimeType = p.mimeType,
                CreateTime = p.mediaMetadata?.creationTime,
                DownloadUrl = p.baseUrl + "=d",
                ThumbnailUrl = p.baseUrl + "=w200-h200"
            }));
            return new PageListData<ItemMetaData> { NextPage = page?.nextPageToken, Datas = datas };
        }

        private static string Paging(PageQuery pageQuery)
        {
            return (pageQuery.Limit > 0 ? "&pageSize=" + pageQuery.Limit : "") + (string.IsNullOrEmpty(pageQuery.NextPageToken) ? "" : "&pageToken=" + pageQuery.NextPageToken);
        }

        private static async Task<Dictionary<string, string>> Headers(CloudUserAuth auth)
        {
            return new Dictionary<string, string> { { "Authorization", $"Bearer {await auth.getAccessToken()}" } };
        }

        private static async Task<string> Get(CloudUserAuth auth, string url)
        {
            var httpReqData = new HttpReqData { Url = GoogleServer.Url(url), Headers = await Headers(auth) };
            var httpRespData = await ((IHttpCURD)new calriVioHttpCURD()).Get(httpReqData);
            if (httpRespData.HttpStatusCode != HttpStatusCode.OK)
            {
                System.Diagnostics.Trace.TraceInformation("Get <" + url + "> return state: " + httpRespData.HttpStatusCode);
                return null;
            }
            return httpRespData.Body;
        }

        private class AlbumPage : Albums
        {
            public string nextPageToken { get; set; }
        }

        private class DriveFile
        {
            public string id { get; set; }
            public string name { get; set; }
            public string mimeType { get; set; }
            public long size { get; set; }
            public string createdTime { get; set; }
            public string thumbnailLink { get; set; }
        }

        private class DriveFilePage
        {
            public string nextPageToken { get; set; }
            public List<DriveFile> files { get; set; }
        }

        private class ListedMediaItem : MediaItem
        {
            public string baseUrl { get; set; }
        }

        private class MediaItemPage
        {
            public string nextPageToken { get; set; }
            public List<ListedMediaItem> mediaItems { get; set; }
        }
    }
}
