/*
 * Numbers the six data value kinds, from VNULL as 0 to RESERVED as 5.
 */
namespace DB.AndroidDataBase
{
    /// <summary>
    /// 数据值类型
    /// </summary>
    public enum VKIND
    {
        VNULL = 0,
        VINT = 1,
        VFLOAT = 2,
        BLOBEX = 3,
        TEXT = 4,
        RESERVED = 5,
    }
}
