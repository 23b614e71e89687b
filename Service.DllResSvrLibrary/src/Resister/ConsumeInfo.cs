/*
 * Mirrors one entry of the consume and check responses; RegisterVerifyManager.ConsumeHttpData
 * deserializes the reply body into a list of these. It differs from OrderInfo by having hasUsed
 * and lacking alreadyBindCount, hasBindCode and limitFeature.
 */
using System.Collections.Generic;

namespace Service.DllResSvrLibrary.Resister
{
    public class ConsumeInfo
    {
        public int id { set; get; }

        public int register_id { set; get; }

        public int feature_id { set; get; }

        public int max_bind { set; get; }

        public int max_used { set; get; }

        public string expiration_at { set; get; }

        public string status { set; get; }

        public string plan_type { set; get; }

        public string created_at { set; get; }

        public string updated_at { set; get; }

        public List<string> feature { set; get; }

        public string hasUsed { set; get; }

        public List<string> used_device { set; get; }

        public string error { set; get; }
    }


}
