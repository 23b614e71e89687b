/*
 * Models calendar data as a two-level tree. DataCalendar is one event, with a title, a description
 * and formatted start and end times. DataCalendarGroup is an account or group holding events.
 * Searches filter each node's Child list from its cached children, and selecting a group passes
 * the selection down to a child. A group's GetSelectedItem turns checked events back into either
 * one account object with its event list, or a flat list of event records, depending on which kind
 * of source object the group wraps.
 */
using Resource.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Module.Base.Model.DataDisplayed.Data
{
    public class DataCalendar : DataItemBase
    {
        private DateTime? startDateTime;
        private DateTime? endDateTime;

        public string Title { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Holds "--" until StartDateTime is first set. Setting it to null then makes this null,
        /// not "--".
        /// </summary>
        public string StartDateString { get; set; } = "--";

        public string StartDateTimeString { get; set; }

        public string EndDateTimeString { get; set; }

        public DateTime? StartDateTime
        {
            get => startDateTime;
            set
            {
                // Both strings use month-day-year order. One holds the date alone and the other
                // the date with 24-hour time, and both are written before the backing field.
                StartDateString = value?.ToString("MM-dd-yyyy");
                StartDateTimeString = value?.ToString("MM-dd-yyyy HH:mm:ss");
                startDateTime = value;
            }
        }

        public DateTime? EndDateTime
        {
            get => endDateTime;
            set
            {
                // A null end time clears the text to null.
                EndDateTimeString = value?.ToString("MM-dd-yyyy HH:mm:ss");
                endDateTime = value;
            }
        }

        public DataCalendar() : base()
        {
            ItemType = Project.Enums.Data.DataCategory.Calendar_Event;
        }

        /// <summary>
        /// Matching cached children are added whole. Other children are searched recursively and
        /// kept only if they end up with visible children.
        /// </summary>
        protected override void OnSearchData(string searchText)
        {
            foreach (DataItemBase item in _cacheChild)
            {
                if (item.IsMatchSearch(searchText))
                {
                    Child.Add(item);
                    continue;
                }

                item.SearchData(searchText);
                if (item.Child.Count > 0)
                {
                    Child.Add(item);
                }
            }

            base.OnSearchData(searchText);
        }

        /// <summary>
        /// Case-insensitive substring match against the title or the description. A null field is
        /// skipped.
        /// </summary>
        public override bool IsMatchSearch(string searchText)
        {
            searchText = searchText.ToLower();
            if (Title?.ToLower().Contains(searchText) is true ||
                Description?.ToLower().Contains(searchText) is true)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// A group node whose children are DataCalendar events. It reacts to its own selection by
    /// moving the selection onto an event.
    /// </summary>
    public class DataCalendarGroup : DataItemBase
    {
        public string GroupName { get; set; }

        public DataCalendarGroup()
        {
            // The handler is attached in the constructor, so it runs on every later selection
            // change of this group.
            IsAsChildren = false;
            SelectionChangedEvent += DataCalendarGroup_SelectionChangedEvent;
        }

        private void DataCalendarGroup_SelectionChangedEvent(SelectionChagedArg obj)
        {
            // Deselecting the group does nothing here.
            if (IsSelected)
            {
                // If no event is selected yet, the first event is selected. An empty group stays
                // as it is.
                DataItemBase item = Child.FirstOrDefault(p => p.IsSelected);
                if (item == null)
                {
                    item = Child.FirstOrDefault();
                    if (item != null)
                    {
                        item.IsSelected = true;
                    }
                }
                else
                {
                    // Setting IsSelected false and then true makes the value change twice, instead
                    // of being set to the value it already holds.
                    item.IsSelected = false;
                    item.IsSelected = true;
                }
            }
        }
        /// <summary>
        /// Each cached event that matches is kept. Otherwise it is searched recursively and kept
        /// only if it has matching children.
        /// </summary>
        protected override void OnSearchData(string searchText)
        {
            foreach (DataItemBase item in _cacheChild)
            {
                if (item.IsMatchSearch(searchText))
                {
                    Child.Add(item);
                    continue;
                }

                item.SearchData(searchText);
                if (item.Child.Count > 0)
                {
                    Child.Add(item);
                }
            }

            base.OnSearchData(searchText);
        }


        public override List<object> GetSelectedItem(bool isDeleted)
        {
            List<object> result = new List<object>();

            // Only an explicit false returns early. Any other IsChecked value goes on to collect
            // checked events.
            if (IsChecked is false)
            {
                return result;
            }

            // For an account source, the result is one new account object built from OriginalData.
            // Its Event list is cleared and refilled with just the chosen events.
            if(OriginalData is SELLEVEXCalendarAccount selleVexCalendarAccount)
            {
                SELLEVEXCalendarAccount calendarAccount = new SELLEVEXCalendarAccount(selleVexCalendarAccount);
                result.Add(calendarAccount);
                calendarAccount.Event.Clear();
                // The cached list, when present, holds every event, including those hidden by a
                // search. Without it, only the visible Child list is used.
                if (_cacheChild == null)
                {
                    foreach (DataItemBase item in Child)
                    {
                        if (item.IsChecked is true)
                        {
                            // isDeleted false takes every checked event. isDeleted true takes only
                            // checked events that are also marked deleted.
                            if (isDeleted && item.IsDeleted || !isDeleted)
                            {
                                calendarAccount.Event.Add((SELLEVEXCalendarAccount.Types.Event)item.OriginalData);
                            }
                        }
                    }
                }
                else
                {
                    _cacheChild.ForEach(item =>
                    {
                        if (item.IsChecked is true)
                        {
                            if (isDeleted && item.IsDeleted || !isDeleted)
                            {
                                calendarAccount.Event.Add((SELLEVEXCalendarAccount.Types.Event)item.OriginalData);
                            }
                        }
                    });
                }
            }
            else if (OriginalData is DB.AndroidDataBase.Model.InfomationModel.CalendarDALModel)
            {
                if (_cacheChild == null)
                {
                    foreach (DataItemBase item in Child)
                    {
                        if (item.IsChecked is true)
                        {
                            if (isDeleted && item.IsDeleted || !isDeleted)
                            {
                                result.Add(item.OriginalData);
                            }
                        }
                    }
                }
                else
                {
                    _cacheChild.ForEach(item =>
                    {
                        if (item.IsChecked is true)
                        {
                            if (isDeleted && item.IsDeleted || !isDeleted)
                            {
                                result.Add(item.OriginalData);
                            }
                        }
                    });
                }

            }


            // A source object of any other type gives an empty list.
            return result;

        }
    }
}
