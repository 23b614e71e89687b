/*
 * Process-wide holder for the product version, app name, a key identifier and the PC user name,
 * reached through a lazily created single instance.
 */
namespace Service.DllResSvrLibrary.Resister
{
    public class RVerifyInfo
    {
        private static RVerifyInfo _instence = null;
        /// <summary>
        /// Creates the instance on the first call and returns that same object afterwards, so a
        /// setter used by one caller changes what every other caller sees.
        /// </summary>
        public static RVerifyInfo GetInstence()
        {
            if (_instence == null)
            {
                _instence = new RVerifyInfo();
                return _instence;
            }
            else
            {
                return _instence;
            }
        }
        /// <summary>
        /// 产品的版本
        /// </summary>
        public string ProductVersion { set; get; }
        /// <summary>
        /// APP的名称
        /// </summary>
        public string ProgramAppName { set; get; }

        /// <summary>
        /// Defaults to one inner array holding two characters.
        /// </summary>
        public char[][] KeyID { set; get; } = { new char[] { 'P', 'C' } };


        public string PCUserName { set; get; }

    }
}
