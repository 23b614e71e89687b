/*
 * Contact record returned by the WhatsApp contact-list endpoint.
 */
using System.Collections.Generic;

namespace Core.AndroidSupport.Communicate.WhatsApp.entity
{
    /// <summary>
    /// Each record pairs a numeric id with a list of contact strings.
    /// </summary>
    public class WhatsAppContactData
    {
        public long _id;
        public List<string> contactList;
    }
}
