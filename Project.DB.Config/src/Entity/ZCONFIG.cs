/*
 * Plain data holder with no behavior: ids and counts are ints, dates and status are strings, and
 * features and used devices are string lists, unlike MainConfigInfo, which keeps those as single
 * string columns.
 */
using System.Collections.Generic;

namespace Project.DB.Config.Entity
{
    /// <summary>
    /// 专业版试用
    /// </summary>
    public class ZCONFIG
    {
        public int Z_id { get; set; }
        public int Z_register_id { get; set; }
        public int Z_feature_id { get; set; }
        public int Z_max_bind { get; set; }
        public int Z_max_used { get; set; }
        public string Z_expiration_at { get; set; }
        public string Z_status { get; set; }
        public string Z_plan_type { get; set; }
        public string Z_created_at { get; set; }
        public string Z_updated_at { get; set; }
        public List<string> Z_feature { get; set; } //功能列表
        /// <summary>
        /// Z_alreadyBindCount is stored apart from Z_used_device, so nothing here keeps the count
        /// equal to the list length.
        /// </summary>
        public int Z_alreadyBindCount { get; set; } //已绑定的个数
        public string Z_hasBindCode { get; set; } //是否绑定code
        public List<string> Z_used_device { get; set; } //已绑定的设备列表
        public string Z_error { get; set; } //请求失败时提示

    }
}
