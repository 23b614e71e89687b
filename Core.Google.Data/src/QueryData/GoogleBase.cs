using System;
using System.Collections.Generic;
using Core.Google.Data.DriveApi.ICommon;
using Core.Google.Data.DriveApi.model;
using Core.Google.Data.Global;
using Core.Google.Data.Model;

namespace Core.Google.Data.QueryData
{
    /// <summary>
    /// Base of the loaders of one signed-in account's data; GoogleId is the account's email.
    /// </summary>
    public abstract class GoogleBase
    {
        protected GoogleBase(String GoogleID)
        {
            GoogleId = GoogleID;
        }

        public string GoogleId { get; private set; }

        public bool IsLoadComplete { get; set; }

        public int CountNumber { get; set; }

        /// <summary>
        /// Tokens stored for GoogleId at sign-in, or null when that account is not signed in.
        /// </summary>
        public CloudUserAuth UserAuth
        {
            get
            {
                AccountManage.getinstance().cloudUserDic.TryGetValue(GoogleId ?? "", out var model);
                return model?.Auth;
            }
        }

        public abstract void OnThreadPaused();

        /// <summary>
        /// Downloads the requests one after another.
        /// </summary>
        protected void DownloadData(IDownload handler, List<DownloadRequest> downloadRequests)
        {
            foreach (var request in downloadRequests)
            {
                handler.Download(UserAuth, request, null).Wait();
            }
        }
    }
}
