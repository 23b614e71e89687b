namespace Project.DB.Config.Model
{
    /// <summary>
    /// One feature setting under an order; OrderID links it to MainConfigInfo.Order_Id for
    /// cascading deletes.
    /// </summary>
    public class ProductConifginfo
    {
        /// <summary>
        /// 主键id
        /// </summary>
        [SqlSugar.SugarColumn(IsPrimaryKey = true)]
        public int ID{ get; set; }
        /// <summary>
        /// 当前单品名称
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = false)]
        public string CurrentFeatrue { get; set; }
        /// <summary>
        /// 产品ID
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = false)]
        public int productID { get; set; }
        /// <summary>
        /// 订单ID
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = false)]
        public string OrderID { get; set; }
        /// <summary>
        /// 权限限制
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = true)]
        public string Limit { get; set; }
        /// <summary>
        /// 到期/订阅时间
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = true)]
        public string ExpriedTime { get; set; }
        /// <summary>
        /// 是否选中存在其他的子类
        /// </summary>
        public bool iSexistOther { get; set; }
    }
}
