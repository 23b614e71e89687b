/*
 * One bound feature registration returned by the bind endpoint; OnLineBindingOrder parses each
 * value of the response object into a list of these and merges the lists. Its fields match
 * OrderInfo except that it lacks limitFeature.
 */
using System.Collections.Generic;

namespace Service.DllResSvrLibrary.Resister
{
    public class ProductInfo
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

        public int alreadyBindCount { set; get; }

        public string hasBindCode { set; get; }

        public List<string> used_device { set; get; }

        public string error { set; get; }
    }
}
