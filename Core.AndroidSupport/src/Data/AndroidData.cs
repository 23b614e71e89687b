/*
 * Each GetData call sends out one worker per requested category and blocks the caller until every
 * worker has reported back. Each worker fetches its category and then merges the result into the
 * shared _service under _lockInit. SMS comes from AndroidMessage; every other category comes as
 * serialized bytes from HttpBackup. The parameterless GetDataService fetches everything once on
 * first use and afterwards returns the stored object. The list overload, GetAllData and GetData
 * query again every time they are called.
 */
using Core.Android.Message;
using Core.AndroidSupport.Communicate.Backup;
using Project.Enums.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Utilities.ThreadInvoke;
using System.Diagnostics;

namespace Core.AndroidSupport.Data
{
    /// <summary>
    /// Fetches device data per category on up to four threads at once, merging results into one
    /// SELLEVEXDevice and raising QueryCompletedEvent with a count as each category finishes.
    /// </summary>
    public class AndroidData
    {
        /// <summary>
        /// Handlers run on worker threads while _lockInit is held. Calendar has no case in the
        /// event switch, and a null reply returns early, so neither raises this event.
        /// </summary>
        public event Action<DataCategory, int> QueryCompletedEvent;

        /// <summary>
        /// Guards every write to _service and every event call, because up to four workers finish
        /// and merge at the same time.
        /// </summary>
        private object _lockInit = new object();
        /// <summary>
        /// Shared by all calls on this instance, so overlapping GetData calls still share the same
        /// four slots; the launching loop blocks whenever all four are taken.
        /// </summary>
        private Semaphore _semaphore = new Semaphore(4,4);// 4 threads to get data.
        private string _deiviceIP;
        /// <summary>
        /// Null until the first reply arrives: the SMS path creates an empty object, while other
        /// categories parse their first reply into one.
        /// </summary>
        private SELLEVEXDevice _service;

        public AndroidData(string deviceIP)
        {
            _deiviceIP = deviceIP;
        }

        public SELLEVEXDevice GetDataService()
        {
            // If no category produced a reply, _service stays null and null is returned; once it
            // is set, later calls skip querying entirely.
            if (_service == null)
            {
                GetAllData();
            }
            return _service;
        }
        /// <summary>
        /// Queries again on each call; each requested category's list is replaced by the new reply.
        /// </summary>
        public SELLEVEXDevice GetDataService(List<DataCategory> dataTypes)
        {
            GetData(dataTypes);
            return _service;
        }

        public void GetAllData()
        {
            // Ten categories are listed; Ringtone is not among them, but it is fetched inside the
            // Music worker.
            List<DataCategory> _list = new List<DataCategory>()
            {
                    DataCategory.Apk,
                    DataCategory.SMS,
                    DataCategory.Video,
                    DataCategory.Photo,
                    DataCategory.Document,
                    DataCategory.Calendar ,
                    DataCategory.Contact ,
                    DataCategory.CallLog,
                    DataCategory.Account,
                    DataCategory.Music,
            };
            GetData(_list);
        }


        public void GetData(List<DataCategory> dataTypes)
        {
            QueryData(dataTypes);
        }

        /// <summary>
        /// Blocks the caller until each listed category has ended, whether it succeeded or failed.
        /// Example: with GetAllData's ten categories, totalCount is 10, and the worker that brings
        /// queryedCount to 10 sets autoEvent.
        /// </summary>
        private void QueryData(List<DataCategory> list)
        {
            AutoResetEvent autoEvent = new AutoResetEvent(false);
            int totalCount = list.Count;
            int queryedCount = 0;
            // Returning here is required: with no workers started, nothing would ever set
            // autoEvent and WaitOne would block forever.
            if (totalCount == 0)
                return;
            foreach (DataCategory type in list)
            {
                // Takes a slot before starting the worker; the worker hands the slot back at its
                // end on both the success and the error path.
                _semaphore.WaitOne();
                FunctionInvoke.InvokeByThread(delegate()
                {
                    QueryData(type);
                    // Ringtone runs on the Music worker and is not counted in totalCount, so the
                    // wait for Music also covers Ringtone.
                    if (type == DataCategory.Music)
                    {
                        QueryData(DataCategory.Ringtone);
                    }
                    // Interlocked keeps concurrent increments from being lost; only the worker
                    // that completes the list wakes the waiting caller.
                    Interlocked.Increment(ref queryedCount);
                    if (totalCount == queryedCount)
                    {
                        autoEvent.Set();
                    }
                    _semaphore.Release();
                }, string.Format("QueryAndroid{0}Thread", type), true, delegate(string error)
                {
                    // This delegate, handed an error string, repeats the bookkeeping so a category
                    // that ends here still counts toward totalCount and frees its slot.
                    Interlocked.Increment(ref queryedCount);
                    if (totalCount == queryedCount)
                    {
                        autoEvent.Set();
                    }
                    _semaphore.Release();
                });
            }
            // Woken once, by the last worker to finish; the caller's thread waits here until then.
            autoEvent.WaitOne();
        }

        /// <summary>
        /// Maps each category to the SELLEVEXDevice list its reply fills. Account and Calendar both
        /// map to the Account list, so either reply first empties that one list; categories with no
        /// case, such as SMS, clear nothing.
        /// </summary>
        private void ClearCategory(DataCategory dataType)
        {
            switch (dataType)
            {
                case DataCategory.Apk: _service.Apk.Clear(); break;
                case DataCategory.Document: _service.Document.Clear(); break;
                case DataCategory.Account: case DataCategory.Calendar: _service.Account.Clear(); break;
                case DataCategory.CallLog: _service.CallContact.Clear(); break;
                case DataCategory.Contact: _service.Contact.Clear(); break;
                case DataCategory.Music: _service.Audio.Clear(); break;
                case DataCategory.Photo: _service.Album.Clear(); break;
                case DataCategory.Video: _service.Video.Clear(); break;
                case DataCategory.Ringtone: _service.Ringtone.Clear(); break;
            }
        }

        /// <summary>
        /// Runs on a worker thread started by QueryData(list). The HttpBackup fetch happens outside
        /// the lock so workers overlap, but the SMS fetch runs inside the lock.
        /// </summary>
        private void QueryData(DataCategory dataType)
        {
            if (dataType == DataCategory.SMS)
            {
                lock (_lockInit)
                {
                    // SMS bypasses HttpBackup; SmsChat is refilled on each call.
                    var smschat = (new AndroidMessage(_deiviceIP)).GetMessage();
                    // SMS may be the first reply, so an empty object is created here for later
                    // replies to merge into.
                    if (_service == null)
                        _service = new SELLEVEXDevice();
                    _service.SmsChat.Clear();
                    _service.SmsChat.AddRange(smschat);
                    if (QueryCompletedEvent != null)
                    {
                        // Counts messages across all chats, not chats: chats holding 2 and 3
                        // messages report 5.
                        QueryCompletedEvent(dataType, _service.SmsChat.ToList().Sum(p=>p.SmsMessage.Count));
                    }
                }
                return;
            }
            byte[] dataBytes = null;
            HttpBackup hb = new HttpBackup(_deiviceIP);
            dataBytes = hb.Query(dataType);
            // A null reply leaves _service unchanged and raises no event, yet the caller still
            // counts the category as done.
            if (dataBytes == null)
                return;
            lock (_lockInit)
            {
                // The first reply becomes the object; later ones merge into it after the category's
                // own list is cleared, since protobuf MergeFrom appends repeated fields.
                if (_service == null)
                    _service = SELLEVEXDevice.Parser.ParseFrom(dataBytes);
                else
                {
                    ClearCategory(dataType);
                    _service.MergeFrom(SELLEVEXDevice.Parser.ParseFrom(dataBytes));
                }
                // Each case reports the size of the list that was just refilled.
                switch (dataType)
                {
                    case DataCategory.Apk:
                        if (QueryCompletedEvent != null)
                        {
                            QueryCompletedEvent(dataType, _service.Apk.Count);
                        }
                        break;
                    case DataCategory.Document:
                        if (QueryCompletedEvent != null)
                        {
                            QueryCompletedEvent(dataType, _service.Document.Count);
                        }
                        break;
                    case DataCategory.Account:
                        if (QueryCompletedEvent != null)
                        {
                            QueryCompletedEvent(dataType, _service.Account.Count);
                        }
                        break;
                    case DataCategory.CallLog:
                        if (QueryCompletedEvent != null)
                        {
                            QueryCompletedEvent(dataType, _service.CallContact.Count);
                        }
                        break;
                    case DataCategory.Contact:
                        if (QueryCompletedEvent != null)
                        {
                            QueryCompletedEvent(dataType, _service.Contact.Count);
                        }
                        break;
                    case DataCategory.SMS:
                        if (QueryCompletedEvent != null)
                        {
                            QueryCompletedEvent(dataType, ((IEnumerable<IMBSMSChat>)_service.SmsChat).ToList().Sum(p=>p.SmsMessage.Count));
                            
                        }
                        break;
                    case DataCategory.Music:
                        if (QueryCompletedEvent != null)
                        {
                            QueryCompletedEvent(dataType, _service.Audio.Count);
                        }
                        break;
                    case DataCategory.Photo:
                        if (QueryCompletedEvent != null)
                        {
                            // Reports photos summed over all albums: albums with 3 and 5 photos
                            // give 8, not the album count of 2.
                            QueryCompletedEvent(dataType, ((IEnumerable<SELLEVEXAlbum>)_service.Album).ToList().Sum(p => p.Photo.Count));
                        }
                        break;
                    case DataCategory.Video:
                        if (QueryCompletedEvent != null)
                        {
                            QueryCompletedEvent(dataType, _service.Video.Count);
                        }
                        break;
                    case DataCategory.Ringtone:
                        if (QueryCompletedEvent != null)
                        {
                            QueryCompletedEvent(dataType, _service.Ringtone.Count);
                        }
                        break;
                }
            }

        }
    }
}
