/*
 * Holds one page of results as a list of items plus the string used to ask for the following page.
 */
using System.Collections.Generic;

namespace Core.Google.Data.DriveApi.model
{
    public class PageListData<T>
    {
        /**
         * 下一页的令牌
         */
        private string nextPage;

        /**
         * 数据列表
         */
        private List<T> datas;

        public string NextPage
        {
            get { return nextPage; }
            // No checks here, so a null token or list is stored as given.
            set { nextPage = value; }
        }

        public List<T> Datas
        {
            get { return datas; }
            set { datas = value; }
        }
    }
}
