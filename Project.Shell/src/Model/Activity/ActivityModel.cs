/*
 * Plain data holders for activation details. ActivityModel keeps its counts and expiry as raw
 * strings. RegistedModel smooths two values on read: a missing order ID and a negative available
 * count.
 */
using System;
using System.Collections.Generic;

namespace Project.Shell.Model.Activity
{
    public class ActivityModel
    {

        public string max_bind;

        public string already_bind;

        public string max_device;

        public string already_used;

        public string expiration_at;

        public string[] used_device;
    }

    class RegistedModel
    {

        public string Email { get; set; }
        private string orderID = null;
        public string OrderID
        {
            get
            {
                // A null or empty value is stored back as an empty string, so readers never get
                // null.
                if (string.IsNullOrEmpty(orderID))
                { orderID = ""; }
                return orderID;
            }
            set { orderID = value; }
        }

        public string Platform { get; set; } = "Win";


        public string MachineCode { get; set; }

        public List<String> ConnectedList { get; set; }

        public List<String> WaitList { get; set; }

        private int availableCount = -1;
        public int AvailableCount
        {
            get
            {
                // Negative values, including the initial -1, read as 0, and the field is
                // overwritten with 0.
                if (availableCount < 0)
                {
                    availableCount = 0;
                }
                return availableCount;
            }
            set { availableCount = value; }
        }

        public DateTime EndTime { get; set; }

    }
}
