/*
 * Holds the shapes read from activation responses. VerifyResult carries one HTTP outcome, Order
 * wraps a list of OrderInfo records plus a token, and OrderInfo is one feature registration with
 * its limits, expiry, features and used devices.
 */
using System;
using System.Collections.Generic;

namespace Service.DllResSvrLibrary.Resister
{
    public class VerifyResult
    {
        /// <summary>
        /// Compared against HttpStatusCode.OK.ToString(), so it holds the enum name OK rather than
        /// 200; it stays null when no response arrived.
        /// </summary>
        public string ResponseCode { set; get; }
        /// <summary>
        /// Starts as -1 and is replaced by RequestHttpData with either the response body or a
        /// network error message.
        /// </summary>
        public string Result { set; get; } = "-1";
        public string RegCode { set; get; } = "";
    }

    public class Order
    {
        public List<OrderInfo> detail { set; get; }

        public string token { set; get; }
    }

    [Serializable]
    public class OrderInfo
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

        public string limitFeature { set; get; }
    }
}
