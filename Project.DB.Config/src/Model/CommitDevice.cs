/*
 * Maps one table row recording a device number submitted under an order, email and register id;
 * ConfigInfoRecordDb treats deviceNumber, OrderID and Email together as the row's identity when
 * checking for duplicates and deleting.
 */
namespace Project.DB.Config.Model
{
    /// <summary>
    /// 提交信息的设备号
    /// </summary>
    public class CommitDevice
    {
        /// <summary>
        /// id is skipped on insert so the database generates it.
        /// </summary>
        [SqlSugar.SugarColumn(IsPrimaryKey = true)]
        public int id { set; get; }
        /// <summary>
        /// 设备ID
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = false)]
        public string deviceNumber { set; get; }
        /// <summary>
        /// 订单ID
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = false)]
        public string OrderID { set; get; }
        /// <summary>
        /// 邮箱
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = false)]
        public string Email { set; get; }
        /// <summary>
        /// 注册ID
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = false)]
        public string registerID { set; get; }
    }


}
