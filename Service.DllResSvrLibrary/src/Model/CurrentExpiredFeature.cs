/*
 * Describes one feature in use: its name, product ID, owning order, limit text, expiry time and
 * whether another order also exists.
 */
namespace Service.DllResSvrLibrary.Model
{
    public class CurrentExpiredFeature
    {
        public string FeatureName { set; get; }
        public int ProductID {get;set;}
        public string OrderID { set; get; }
        public string LimitStr { set; get; }
        public bool isExitsOtherOrder { set; get; }

        public string ExpiredTime { set; get; }
    }
}
