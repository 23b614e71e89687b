/*
 * Holds one named call log for export with its call records. The constructor starts Records as an
 * empty list, so callers can add records without a null check.
 */
using Service.Export.Enums;
using System;
using System.Collections.Generic;

namespace Service.Export.Model
{
    public class ECallLogModel : EModelBase
    {
        public string Name { get; set; }
        public List<ECallHistory> Records { get; set; }

        public ECallLogModel()
        {
            Records = new List<ECallHistory>();
        }
    }
    public class ECallHistory
    {
        public string PhoneNumber { get; set; }
        public DateTime? CreateDateTime { get; set; }
        public uint Duration { get; set; }
        public ECallLogType Type { get; set; }
    }
}
