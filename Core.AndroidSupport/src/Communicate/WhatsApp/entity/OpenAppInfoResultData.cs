/*
 * Reply to the open-app-info request; OpenWhatsAppInfo reads only code.
 */
namespace Core.AndroidSupport.Communicate.WhatsApp.entity
{
    class OpenAppInfoResultData
    {
        public string message;
        public int code;
    }
}
