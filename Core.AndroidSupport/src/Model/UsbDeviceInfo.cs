namespace Core.AndroidSupport.Model
{
    /// <summary>
    /// Every field starts as an empty string, so reads return "" rather than null until set.
    /// </summary>
    public class UsbDeviceInfo
    {
        private string _vid = "";
        private string _pid = "";
        private string _serialnumber = "";

        /// <summary>
        /// The device SerialNumber
        /// </summary>
        public string Serialnumber
        {
            get { return _serialnumber; }
            set { _serialnumber = value; }
        }
        /// <summary>
        /// The device Pid
        /// </summary>
        public string Pid
        {
            get { return _pid; }
            set { _pid = value; }
        }
        /// <summary>
        /// The device Vid
        /// </summary>
        public string Vid
        {
            get { return _vid; }
            set { _vid = value; }
        }
    }
}
