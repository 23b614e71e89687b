/*
 * Holds one object decoded by ParseJavaBean: its class name, raw data, and nested fields in
 * fieIds, which BackupAndroid searches by name to rebuild media and contact records.
 */
using System.Collections.Generic;
using Project.DB.DataAccessBase.Database;
using Project.DB.WhatsApp;

namespace calriVio.Service.WhatsApp.JavaBeanParse
{
    public class JsBean
    {
        public string fieId { get; set; }
        public object data { get; set; }

        public int fieIdsCount { get; set; }

        public int firstObjIndex { get; set; }

        public int flags { get; set; }
        public string name { get; set; }
        public int numObjFields { get; set; }
        public byte[] primData { get; set; }
        public int primDataSize { get; set; }
        public long suid { get; set; }

        public List<FieId> fieIds { get; set; }
    }
}
