/*
 * Holds one committed device record: its id, device number and name, the order and email it
 * belongs to, and the register IDs used.
 */
using System.Collections.Generic;

namespace Service.DllResSvrLibrary.Model
{
    public class CommitDeviceModel
    {

        public int id { set; get; }
        public string deviceNumber { set; get; }
        public string deviceName { set; get; }
        public string OrderID { set; get; }
        public string Email { set; get; }
        public List<int> registerID { set; get; }
    }
}
