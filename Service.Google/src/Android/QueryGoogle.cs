using System;
using System.IO;
using Service.Google.Enums;
using Service.WhatsAppGoogleBackupDecrypt;
using Utilities.AppTool;
using Service.Export.Model.SocailModel;

using calriVio.Service.WhatsApp.Merge;
using Project.DB.WhatsApp.Model;
using CommonServiceLocator;

namespace Service.Google.Android
{
    /// <summary>
    /// Lazy singleton without locking that reads WhatsApp chats and calls for transfer.
    /// </summary>
    class QueryGoogle
    {
        static QueryGoogle _queryGoogle = null;
        public static QueryGoogle Instance
        {
            get
            {
                if (_queryGoogle == null)
                {
                    _queryGoogle = new QueryGoogle();
                }
                return _queryGoogle;
            }
        }

        /// <summary>
        /// Returns null when no key file exists or decryption fails, but an empty model when any
        /// exception is thrown, so callers must handle both.
        /// </summary>
        internal SocialDetailModel GetSocialDetail(string googlePath)
        {
            var socialDetail = new SocialDetailModel();
            try
            {
                IWhatsAppGoogleBackupDecrypt decrypt = ServiceLocator.Current.GetInstance<IWhatsAppGoogleBackupDecrypt>();
                var msgdb = Path.Combine(googlePath, @"files\Databases\msgstore.db");
                var xmlPath = Path.Combine(googlePath, @"files");
                // Decrypt only when no plain msgstore.db exists yet; later calls then reuse it.
                if (!File.Exists(msgdb))
                {
                    //decrypt key文件
                    var key = Path.Combine(Path.GetDirectoryName(googlePath), "key");
                    if (!File.Exists(key))
                    {
                        return null;
                    }
                    // A crypt12 file is preferred; crypt14 is tried only when crypt12 is absent.
                    var newmsgdb = new FileInfo(Path.Combine(googlePath, @"files\Databases\msgstore.db.crypt12"));
                    if (!newmsgdb.Exists)
                        newmsgdb = new FileInfo(Path.Combine(googlePath, @"files\Databases\msgstore.db.crypt14"));

                    if (!decrypt.Decrypt(key, newmsgdb.FullName, msgdb))
                    {
                        return null;
                    }
                }
                var ChatModel = new System.Collections.Generic.List<SocialChatModel>();
                var CallModels = new System.Collections.Generic.List<SocialCallModel>();
                var saveDB = Path.Combine(ApplicationTool.GetApplicationCachePath(), Path.GetRandomFileName());
                var google = new FromGoogleBackup(xmlPath);
                var list = google.GetWAChats();
                google.GetWACalls().ForEach(p =>
                {
                    var model = new SocialCallModel(p);
                    CallModels.Add(model);
                });
                // Calls run first so each chat can be given its missed calls, meaning those from
                // the chat's server id with a call type ranked above Video.
                list.ForEach(p =>
                {
                    ChatModel.Add(new SocialChatModel(p)
                    {
                        MissedCalls = CallModels.FindAll(q => q.ContactID == p.AndroidJid.server
                        && q.CallType > Project.Enums.SocialApp.CallEnum.Video)
                    });
                });
                socialDetail.ChatCollection = ChatModel;
                socialDetail.CreateCallGroup(CallModels);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
            return socialDetail;
        }

        /// <summary>
        /// A missing folder returns an empty model, not null.
        /// </summary>
        internal SocialDetailModel GetAndroidSocialDetail(string AndroirdPath)
        {
            var socialDetail = new SocialDetailModel();
            try
            {
                if (Directory.Exists(AndroirdPath))
                {
                    var ChatModel = new System.Collections.Generic.List<SocialChatModel>();
                    var CallModels = new System.Collections.Generic.List<SocialCallModel>();
                    var saveDB = Path.Combine(ApplicationTool.GetApplicationCachePath(), Path.GetRandomFileName());
                    var android = new FromAndroid(AndroirdPath);
                    var list = android.GetWAChats();
                    android.GetWACalls().ForEach(p =>
                    {
                        var model = new SocialCallModel(p);
                        CallModels.Add(model);
                    });
                    list.ForEach(p =>
                    {
                        ChatModel.Add(new SocialChatModel(p)
                        {
                            MissedCalls = CallModels.FindAll(q => q.ContactID == p.AndroidJid.server
                            && q.CallType > Project.Enums.SocialApp.CallEnum.Video)
                        });
                    });
                    socialDetail.ChatCollection = ChatModel;
                    socialDetail.CreateCallGroup(CallModels);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
            return socialDetail;
        }

    }
}
