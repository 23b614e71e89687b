/*
 * Data containers for update information. UpdateDateModel and UpdateDetailModel are property bags
 * whose backing fields start as empty strings and empty lists, so reads return non-null until a
 * caller assigns null. UpdateInfo is what AutoUpdate.QuerySoftwareUpate returns: AnalysisConfig
 * fills its version, build, minimum and release logs from the downloaded config, and the skip
 * check then sets MustUpdate and IsHasUpdate.
 */
using System;
using System.Collections.Generic;
using Project.Shell.Utilities.UpdateConfig;

namespace Project.Shell.Model.Update
{
    public class UpdateDateModel
    {
        #region Fields (5)

        private string _build = "";
        private List<UpdateDetailModel> _detailList = new List<UpdateDetailModel>();
        private string _isForceUpdate = "";
        private string _minBuild = "";
        private string _newVersion = "";

        #endregion Fields

        #region Properties (5)

        public string Build
        {
            get
            {
                return _build;
            }
            set
            {
                _build = value;
            }
        }

        public List<UpdateDetailModel> DetailList
        {
            get
            {
                return _detailList;
            }
            set
            {
                _detailList = value;
            }
        }

        public string IsForceUpdate
        {
            get
            {
                return _isForceUpdate;
            }
            set
            {
                _isForceUpdate = value;
            }
        }

        public string MinBuild
        {
            get
            {
                return _minBuild;
            }
            set
            {
                _minBuild = value;
            }
        }

        public string NewVersion
        {
            get
            {
                return _newVersion;
            }
            set
            {
                _newVersion = value;
            }
        }

        #endregion Properties
    }

    public class UpdateDetailModel
    {
        #region Fields (3)

        private List<string> _detailContent = new List<string>();
        private string _downLoadURL = "";
        private string _language = "";

        #endregion Fields

        #region Properties (3)

        public List<string> DetailContent
        {
            get
            {
                return _detailContent;
            }
            set
            {
                _detailContent = value;
            }
        }

        public string DownLoadURL
        {
            get
            {
                return _downLoadURL;
            }
            set
            {
                _downLoadURL = value;
            }
        }

        public string Language
        {
            get
            {
                return _language;
            }
            set
            {
                _language = value;
            }
        }

        #endregion Properties
    }
    public class UpdateInfo
    {
        public UpdateStatueEnum UpdateState { get; set; }
        /// <summary>
        /// QuerySoftwareUpate sets this to the negation of the skip check. It is false on a fresh
        /// instance, which is what callers get when the check fails.
        /// </summary>
        public bool IsHasUpdate { get; set; }
        public bool IsMustUpdate { get; set; }
        /// <summary>
        /// Null when the config's version string is missing or unparseable, and the skip check then
        /// treats the update as skipped.
        /// </summary>
        public Version AppVersion { get; set; }
        /// <summary>
        /// Holds the product's build value. It is parsed as a double and compared with the local
        /// release value, where a higher number means a newer release.
        /// </summary>
        public string ReleaseTime { get; set; }
        public string ProductName { get; set; }
        //最低支持版本
        public string MinTime { get; set; }
        /// <summary>
        /// Set true when the local release value is below MinTime. When true, the update is never
        /// skipped.
        /// </summary>
        public bool MustUpdate { get; set; }

        /// <summary>
        /// Null when the config has no text list. Each entry holds one language's notes and link.
        /// </summary>
        public List<ReleaseLog> ReleaseLogList { get; set; }


        /// <summary>
        /// 是否达到更新时间节点
        /// </summary>
        public bool IsTimeLimit { get; set; }
        /// <summary>
        /// 达到更新时间的节点
        /// </summary>
        public int LimitDays { get; set; }
        /// <summary>
        /// 达到更新数量的节点
        /// </summary>
        public int LimitItems { get; set; }


        public string ZipMD5 { get; set; }
    }

    public class ReleaseLog
    {
        public List<string> Details { get; set; }
        public string Language { get; set; }
        public string Url { get; set; }
    }
}
