using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Google.Data.DriveApi.model;
using Core.Google.Data.Model;

namespace Core.Google.Data.DriveApi.ICommon
{
    /// <summary>
    /// Listing contract for the signed-in account; the two paged calls take a PageQuery and hand
    /// back a PageListData whose NextPage feeds the following query.
    /// </summary>
    public interface ICloudFileList
    {
        /// <summary>
        /// 获取用户相册
        /// </summary>
        /// <param name="auth"></param>
        /// <returns></returns>
        Task<List<AlbumData>> AlbumList(CloudUserAuth auth);
       
        //网盘文件列表
        Task<PageListData<ItemMetaData>> PageList(CloudUserAuth auth, PageQuery pageQuery);

        /// <summary>
        /// 图库文件列表
        /// </summary>
        /// <param name="auth"></param>
        /// <param name="pageQuery"></param>
        /// <returns></returns>
        Task<PageListData<ItemMetaData>> AllMediaItemPageList(CloudUserAuth auth, PageQuery pageQuery);
 
    }
}
