/*
 * Carries the paging input for the list calls in ICloudFileList: the token for the next page, a
 * directory id and a page size.
 */
namespace Core.Google.Data.DriveApi.model
{
    public class PageQuery
    {
        /**
         * 下一页令牌
         */
        private string nextPageToken;

        /**
         * 目录Id
         */
        private string fileId;

        /**
         * 每页显示多少条
         */
        private int limit;

        public string NextPageToken
        {
            get { return nextPageToken; }
            set { nextPageToken = value; }
        }

        public string FileId
        {
            get { return fileId; }
            set { fileId = value; }
        }

        /// <summary>
        /// An unset limit stays at the int default of 0, and no range check is made here.
        /// </summary>
        public int Limit
        {
            get { return limit; }
            set { limit = value; }
        }
    }
}
