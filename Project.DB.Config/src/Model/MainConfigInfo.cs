namespace Project.DB.Config.Model
{
    /// <summary>
    /// One licence entry, stored in its own row and keyed by the database-generated Primaryid; id
    /// is the value used to look it up.
    /// </summary>
    public class MainConfigInfo
    {
        /// <summary>
        /// 主键id
        /// </summary>
        [SqlSugar.SugarColumn(IsPrimaryKey = true)]
        public int Primaryid { get; set; }
        /// <summary>
        /// 查询到的id
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = true)]
        public int id { get; set; }

        /// <summary>
        /// No column attribute, so nullability follows the library default; this field is never
        /// changed by UpdateOrderColumeInfo.
        /// </summary>
        public string register_info { get; set; }
        /// <summary>
        /// 订单ID
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = false)]
        public string Order_Id { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = false)]
        public string Email { get; set; }
        /// <summary>
        /// 注册id
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = false)]
        public int register_id { get; set; }
        /// <summary>
        /// 绑定功能ID
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = true)]
        public int feature_id { get; set; }
        /// <summary>
        /// 最大绑定数
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = true)]
        public int max_bind { get; set; }
        /// <summary>
        /// 最大已使用数量
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = true)]
        public int max_used { get; set; }
        /// <summary>
        /// 到期日期
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = true)]
        public string expiration_at { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = true)]
        public string status { get; set; }
        /// <summary>
        /// 类型
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = true)]
        public string plan_type { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = true)]
        public string created_at { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = true)]
        public string updated_at { get; set; }
        /// <summary>
        /// 功能列表，转换为json字符串格式
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = true)]
        public string feature { get; set; } //功能列表
        /// <summary>
        /// 已绑定的个数
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = true)]
        public int alreadyBindCount { get; set; }//已绑定的个数
        /// <summary>
        /// 是否绑定code
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = true)]
        public string hasBindCode { get; set; } //是否绑定code
        /// <summary>
        /// 查询已登录的设备ID
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = true)]
        public string used_device { get; set; }

        /// <summary>
        ///错误返回
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = true)]
        public string error { get; set; }
        /// <summary>
        /// 设置了只允许的功能code
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = true)]
        public string limitFeature { get; set; }

    }
}
