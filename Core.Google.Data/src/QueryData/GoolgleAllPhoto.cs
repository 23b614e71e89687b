using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Google.Data.DriveApi;
using Core.Google.Data.DriveApi.model;
using Core.Google.Data.Model;

namespace Core.Google.Data.QueryData
{
    /// <summary>
    /// Loads one account's photo albums, and its photos (all, or those of one album).
    /// </summary>
    public class GoolgleAllPhoto : GoogleBase
    {
        public PageListData<ItemMetaData> PhotoData = new PageListData<ItemMetaData> { Datas = new List<ItemMetaData>() };

        public List<AlbumData> Albums;

        public GoolgleAllPhoto(String GoogleID) : base(GoogleID)
        {
        }

        /// <summary>
        /// Blocks until every page of the photos is loaded; an empty albumId loads all photos.
        /// </summary>
        public void InitData(string albumId)
        {
            this.IsLoadComplete = false;
            LoadGooglePhoto(albumId).Wait();
            this.CountNumber = PhotoData.Datas.Count;
            this.IsLoadComplete = true;
        }

        private async Task LoadGooglePhoto(string albumId)
        {
            CloudUserAuth auth = UserAuth;
            if (auth == null)
            {
                return;
            }
            var query = new PageQuery { FileId = albumId, Limit = 100 };
            do
            {
                var page = await new GoogleCloudFileList().AllMediaItemPageList(auth, query);
                if (page?.Datas != null)
                {
                    PhotoData.Datas.AddRange(page.Datas);
                }
                query.NextPageToken = page?.NextPage;
            } while (!string.IsNullOrEmpty(query.NextPageToken));
        }

        public async Task LoadGooglePhotoAlbunm()
        {
            CloudUserAuth auth = UserAuth;
            if (auth != null)
            {
                Albums = await new GoogleCloudFileList().AlbumList(auth);
            }
        }

        public override void OnThreadPaused()
        {
        }
    }
}
