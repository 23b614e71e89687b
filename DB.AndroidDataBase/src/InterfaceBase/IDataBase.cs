using DB.AndroidDataBase.AndroidDataBaseDAl;
using DB.AndroidDataBase.Model.InfomationModel;

namespace DB.AndroidDataBase.InterfaceBase
{
    /// <summary>
    /// 提供的是最普通的基类数据库操作方法，适用于操作Android/IOS手机数据库
    /// </summary>
    public interface IDataBase
    {
        /// <summary>
        /// 1.初始化数据库设置
        /// </summary>
        /// <param name="backupPath">手机备份文件路径</param>
        /// <returns></returns>
        bool InitNormalDataBase(string backupPath);

        /// <summary>
        /// 查询已删除
        /// </summary>
        /// <returns></returns>
        bool QueryDataBaseDelData();
    }
}
