/*
 * Static paths, set from arguments at startup and read when flashing starts.
 */
namespace Flash.Shell
{
    public class Config
    {
        public static string pda;
        public static string csc;
        public static string bootloader;
        public static string cp;
    }
}
