/*
 * Loads every calendar of one Google account page by page into CalendarList, then totals the event
 * items across those calendars into CountNumber. InitData is the entry point: it clears
 * IsLoadComplete, blocks on LoadGoogleCalendar, sums the events and sets IsLoadComplete again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Google.Data.Model.calendar;
using Core.Google.Data.DriveApi.model;
using Core.Google.Data.Model;

namespace Core.Google.Data.QueryData
{
    public class GoogleAllCalender : GoogleBase
    {
        /// <summary>
        /// Holds the calendars kept by the last load; LoadGoogleCalendar replaces its Datas list
        /// with a fresh one before fetching.
        /// </summary>
        public PageListData<GoogleCalendarEntity> CalendarList = new PageListData<GoogleCalendarEntity>();

        public GoogleAllCalender(String GoogleID) : base(GoogleID)
        {
            String.IsNullOrEmpty(GoogleID);
        }

        public void InitData()
        {
            this.IsLoadComplete = false;
            // Wait blocks the calling thread until every page has been fetched.
            LoadGoogleCalendar().Wait();
            if (CalendarList != null && CalendarList.Datas != null)
            {
                foreach (GoogleCalendarEntity info in CalendarList.Datas)
                {
                    if (info != null && info.GoogleCalendarEvent != null && info.GoogleCalendarEvent.items != null)
                    {
                        // Adds each calendar's event item count, so calendars holding 3 and 5
                        // events add 8 in total.
                        this.CountNumber += info.GoogleCalendarEvent.items.Count;
                    }
                }
            }
            else
            {
                this.CountNumber = 0;
            }
            this.IsLoadComplete = true;
        }


        public async Task LoadGoogleCalendar()
        {
            // Without user auth nothing is fetched and CalendarList keeps its previous content.
            CloudUserAuth auth = UserAuth;
            if (auth != null)
            {
                if (CalendarList != null)
                {
                    CalendarList.Datas = new List<GoogleCalendarEntity>();
                }
                GoogleCalendar googleCalendar = new GoogleCalendar();
                PageQuery query = new PageQuery();
                // Requests up to 100 calendars per page.
                query.Limit = 100;
                do
                {
                    PageListData<GoogleCalendarEntity> calendarList = await googleCalendar.PageList(auth, query);
                    if (calendarList != null && calendarList.Datas != null)
                    {
                        foreach (GoogleCalendarEntity calendar in calendarList.Datas)
                        {
                            // Calendars without event data are not kept, so they never count
                            // towards CountNumber.
                            if (calendar != null && calendar.GoogleCalendarEvent != null)
                            {
                                CalendarList.Datas.Add(calendar);
                            }
                        }

                    }
                    // A null page or an absent next-page token ends the loop, so a failed page
                    // fetch stops paging.
                    query.NextPageToken = calendarList?.NextPage;
                } while (query.NextPageToken != null);
            }
        }
        public override void OnThreadPaused()
        {
        }
    }
}
