/*
 * Collects the counts and failure records of one transfer run in a single shared instance. Callers
 * add to the total and success counters and call a Record overload for each failure; that call
 * raises the failed count and appends a ResultModel. SkipedCount is computed from that list. While
 * IsCanRecord is false, every add and record call does nothing. ClearRecord zeroes the counters,
 * empties the list and turns recording back on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Utilities.AppTool
{
    /// <summary>
    /// 传输结果管理类
    /// </summary>
    public class ResultDataManager
    {
        /// <summary>
        /// Created lazily by Instance; not set anywhere else.
        /// </summary>
        private static ResultDataManager _resultDataManager;

        /// <summary>
        /// Guards both the lazy creation in Instance and every counter and list update, so all of
        /// these are serialized on one lock.
        /// </summary>
        private static object _lockInit = new object();

        /// <summary>
        /// 转换失败列表
        /// </summary>
        public List<ResultModel> ResultList { get; } = new List<ResultModel>();



        /// <summary>
        /// 总数
        /// </summary>
        private double _totalCount;
        /// <summary>
        /// 转换失败总数
        /// </summary>
        private double _failedCount;

        private double _successCount;

        /// <summary>
        /// The counters are doubles, so fractional amounts can be added through AddTotalCount and
        /// AddSuccessCount.
        /// </summary>
        public double TotalCount
        {
            get
            {
                return _totalCount;
            }
        }

        public double FailedCount
        {
            get
            {
                return _failedCount;
            }
        }

        public double SuccessCount
        {
            get
            {
                return _successCount;
            }
        }

        /// <summary>
        /// 是否允许记录
        /// </summary>
        public static bool IsCanRecord { get; set; } = true;

        /// <summary>
        /// 结果管理实例
        /// </summary>
        public static ResultDataManager Instance
        {
            get
            {
                // The check and the creation happen under the lock, so concurrent first accesses
                // still get one instance.
                lock (_lockInit)
                {
                    if (_resultDataManager == null)
                    {
                        _resultDataManager = new ResultDataManager();
                    }

                    return _resultDataManager;
                }
            }
        }



        /// <summary>
        /// 添加转换成功的记录
        /// </summary>
        /// <param name="count"></param>
        public void AddSuccessCount(double count = 1)
        {
            // IsCanRecord is static and is read before taking the lock.
            if (!IsCanRecord)
            {
                return;
            }
            lock (_lockInit)
            {
                _successCount += count;
            }
        }

        /// <summary>
        ///  添加总数
        /// </summary>
        /// <param name="count"></param>
        public void AddTotalCount(double count)
        {
            if (!IsCanRecord)
            {
                return;
            }
            lock (_lockInit)
            {
                _totalCount += count;
            }
        }


        /// <summary>
        /// 被跳过的数目
        /// </summary>
        public static double SkipedCount
        {
            get
            {
                // Recomputed on each read by filtering the list. Skipped items are also included
                // in FailedCount, because each Record call raises that count whatever the result
                // type.
                return Instance.ResultList.FindAll(p => p.FailedType == EnumTransferResult.Skip).Count;
            }
        }



        /// <summary>
        /// 添加转换失败
        /// </summary>
        /// <param name="type"></param>
        /// <param name="result"></param>
        /// <param name="item"></param>
        public void Record(TransmissionType type, EnumTransferResult result, object item)
        {
            if (!IsCanRecord)
            {
                return;
            }
            // Record updates the count and list under the same lock as the Add methods.
            lock (_lockInit)
            {
                // Raised for every result type passed in, including Skip.
                _failedCount += 1;

                ResultList.Add(new ResultModel()
                {
                    FailedLocation = type,
                    FailedType = result,
                    TransferItem = item
                });
            }
        }

        /// <summary>
        /// 添加转换失败
        /// </summary>
        /// <param name="type"></param>
        /// <param name="result"></param>
        /// <param name="item"></param>
        public void Record(TransmissionType type, EnumTransferResult result, object item, string reason)
        {
            if (!IsCanRecord)
            {
                return;
            }
            lock (_lockInit)
            {
                // Same as the overload above, but it also stores a free-text reason.
                _failedCount += 1;

                ResultList.Add(new ResultModel()
                {
                    FailedLocation = type,
                    FailedType = result,
                    TransferItem = item,
                    FailedReason = reason
                });
            }
        }

        /// <summary>
        /// 添加不支持转换
        /// </summary>
        /// <param name="type"></param>
        /// <param name="result"></param>
        /// <param name="item"></param>
        public void Record(TransmissionType type, EnumTransferResult result, object item, Exception exception)
        {
            if (!IsCanRecord)
            {
                return;
            }
            lock (_lockInit)
            {
                // Stores the exception instead of a reason text; FailedReason stays null.
                _failedCount += 1;

                ResultList.Add(new ResultModel()
                {
                    FailedLocation = type,
                    FailedType = result,
                    TransferItem = item,
                    FailedException = exception
                });
            }
        }


        /// <summary>
        /// 清除失败记录
        /// </summary>
        public static void ClearRecord()
        {

            // Reading Instance first creates the singleton if none exists, so _resultDataManager
            // is non-null by the time the list is cleared.
            Instance._totalCount = 0;
            Instance._failedCount = 0;
            Instance._successCount = 0;
            IsCanRecord = true;
            _resultDataManager?.ResultList.Clear();
        }
    }

    /// <summary>
    /// 转换结果记录类
    /// </summary>
    public class ResultModel
    {
        /// <summary>
        /// 失败位置
        /// </summary>
        public TransmissionType FailedLocation { get; set; }


        /// <summary>
        /// 失败原因类别
        /// </summary>
        public EnumTransferResult FailedType { get; set; }


        /// <summary>
        /// 失败项
        /// </summary>
        public object TransferItem { get; set; }


        /// <summary>
        /// 失败原因描述
        /// </summary>
        public string FailedReason { get; set; }

        /// <summary>
        /// 失败的描述
        /// </summary>
        public Exception FailedException { get; set; }
    }
}
