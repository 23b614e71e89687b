/*
 * Holds one calendar entry for export: its title, description, place, and optional start and end
 * times.
 */
using System;

namespace Service.Export.Model
{
    public class ECalendarModel : EModelBase
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Place { get; set; }
        public DateTime? StartDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
    }
}
