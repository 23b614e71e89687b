/*
 * Holds, as constants, schema URIs whose fragments name instant-messaging services. Each is a
 * compile-time const, so its text is copied into every assembly that uses it, and changing it
 * needs those assemblies rebuilt.
 */
namespace Core.Google.Data.Model.contact
{
    public class ContactsProtocols
    {
        public const string IsAIM = "http://schemas.google.com/g/2005#AIM";
        public const string IsMSN = "http://schemas.google.com/g/2005#MSN";
        public const string IsYahoo = "http://schemas.google.com/g/2005#YAHOO";
        public const string IsSkype = "http://schemas.google.com/g/2005#SKYPE";
        public const string IsQQ = "http://schemas.google.com/g/2005#QQ";
        public const string IsGoogleTalk = "http://schemas.google.com/g/2005#GOOGLE_TALK";
        public const string IsICQ = "http://schemas.google.com/g/2005#ICQ";
        public const string IsJabber = "http://schemas.google.com/g/2005#JABBER";
    }
}
