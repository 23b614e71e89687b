/*
 * Plain data holder for device and computer fields; license_code starts as "-" and every other
 * field starts null.
 */
namespace Project.Shell.Utilities
{
    public class SubmitDataModel
    {
        public string license_code = "-";
        public string device_id;
        public string device_model;
        public string device_os;
        public string computer_id;
        public string computer_os;
    }
}
