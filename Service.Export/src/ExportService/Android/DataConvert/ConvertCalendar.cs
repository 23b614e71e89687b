/*
 * Converts calendar data in both directions. Database calendar rows are packed as events into a
 * single device account, and device accounts or database rows are flattened into PC calendar
 * models. Each direction copies the name, description, location and times field by field, and the
 * PC direction leaves a date unset when its source time is not positive.
 */
using System.Collections.Generic;
using DB.AndroidDataBase.Model.InfomationModel;
using Service.Export.Model;
using System.Linq;
using Utilities.Extensions;
using Utilities.Converts;

namespace Service.Export.ExportService.Android.DataConvert
{
    internal class ConvertCalendar : ConvertBase
    {
        internal override List<object> ConvertToExportToDeviceModel(List<object> list)
        {
            // Every event goes into one account, so the result always holds exactly one account,
            // even when no input item is a calendar row.
            var data = new List<SELLEVEXCalendarAccount>();
            var account = new SELLEVEXCalendarAccount();
            data.Add(account);
            var item = account;
            foreach (var outputItem in list)
            {
                // Items of any other type are skipped silently.
                var calendar = outputItem as CalendarDALModel;
                if (null != calendar)
                    item.Event.Add(CreateToAndroidModel(calendar));
            }
            return data.OfType<object>().ToList();
        }

        private SELLEVEXCalendarAccount.Types.Event CreateToAndroidModel(CalendarDALModel model)
        {
            // AllDay is stored as a number; any non-zero value becomes true.
            return new SELLEVEXCalendarAccount.Types.Event
            {
                EName = model.Summary,
                EDescription = model.Description,
                EStartTime = model.StartTime,
                EEndTime = model.EndTime,
                EAllDay = model.AllDay != 0,
                ELocation = model.Location
            };
        }

        /// <summary>
        /// Input may mix device accounts and database rows. Each account contributes one PC model
        /// per event, each row contributes one model, and anything else is dropped.
        /// </summary>
        internal override List<object> ConvertToExportToPCModel(List<object> list)
        {
            var data = new List<ECalendarModel>();
            foreach (var item in list)
            {
                var account = item as SELLEVEXCalendarAccount;
                if (null != account)
                {
                    // An account without an event list adds nothing.
                    if (account.Event == null)
                    {
                        continue;
                    }

                    var events = account.Event;
                    events.ToList().ForEach(p =>
                    {
                        data.Add(ConvertToPCModel(p));
                    });
                    continue;
                }

                var calendar = item as CalendarDALModel;
                if (null != calendar)
                    data.Add(ConvertToPCModel(calendar));
            }
            return data.OfType<object>().ToList();
        }

        private ECalendarModel ConvertToPCModel(SELLEVEXCalendarAccount.Types.Event p)
        {
            var calendar = new ECalendarModel();
            calendar.Description = p.EDescription;
            // A time of zero or less is treated as absent, so EndDateTime keeps its default.
            if (p.EEndTime > 0)
                calendar.EndDateTime = p.EEndTime.ConvertDateTimeAuto();
            calendar.Place = p.ELocation;
            if (p.EStartTime > 0)
                calendar.StartDateTime = p.EStartTime.ConvertDateTimeAuto();
            calendar.Title = p.EName;
            return calendar;
        }

        private ECalendarModel ConvertToPCModel(CalendarDALModel calendar)
        {
            var calendarModel = new ECalendarModel();
            calendarModel.Description = calendar.Description;
            calendarModel.Place = calendar.Location;
            calendarModel.Title = calendar.Summary;
            if (calendar.StartTime > 0)
                calendarModel.StartDateTime = calendar.StartTime.ConvertDateTimeAuto();
            if (calendar.EndTime > 0)
                calendarModel.EndDateTime = calendar.EndTime.ConvertDateTimeAuto();
            return calendarModel;
        }
    }
}
