/*
 * Moves selected WhatsApp chats or call logs from a source to an Android device in three stages.
 * First it reads records from either Android data or a Google backup, chosen by the android flag.
 * ToAndroid then writes them into the target database, and RestoreAndroid pushes the result to the
 * device. Each stage's progress is rescaled into the single MergeProgress event, and each handler
 * is attached only for the duration of its stage. The outcome goes to the ResultDataManager
 * singleton as either a success count or one failure entry per record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using calriVio.Service.WhatsApp.Restore;
using calriVio.Service.WhatsApp.Merge;
using Project.DB.WhatsApp.Model;
using Project.DB.WhatsApp.AndroidEntity;
using Utilities.AppTool;


namespace calriVio.Service.WhatsAppTransfer.Transfer {
  public  class WhatsAppToAndroidTransfer {
        public event Action<double, string> MergeProgress;
        private bool _android;
        private string _ipAndPort;
        private string _serialNumber;
        private string _sourcePath;
        private string _targetPath;

      /// <summary>
      /// When android is true, sourcePath is read as Android WhatsApp data, and when false, as a
      /// Google backup. targetPath is the working location that ToAndroid writes into and
      /// RestoreAndroid uploads from.
      /// </summary>
      public WhatsAppToAndroidTransfer(bool android,string ipAndPort, string serialNumber, string sourcePath, string targetPath) {
          _android = android;
          _serialNumber = serialNumber;
          _ipAndPort = ipAndPort;
          _sourcePath = sourcePath;
          _targetPath = targetPath;      
        }

      /// <summary>
      /// 整合转移的数据
      /// </summary>
      public bool TransWhatsappSelectChatRestore(List<string> SessionName) {
          // An empty selection returns false before the source or device is touched, and nothing
          // is recorded in ResultDataManager.
          if (SessionName.Count == 0) {
              return false;
          }
          //需要转移的消息记录
          List<WAChat> result = new List<WAChat>();
          if (_android) {
              //需要转移的消息记录
              FromAndroid fromAndroid = new FromAndroid(_sourcePath);
              fromAndroid.ConvertUniversalProgress += From_ConvertUniversalProgress;
              result = fromAndroid.GetWAChats(SessionName);
              fromAndroid.ConvertUniversalProgress -= From_ConvertUniversalProgress;
          } else {
              //需要转移的消息记录
              FromGoogleBackup fromGoogle = new FromGoogleBackup(_sourcePath);
              fromGoogle.ConvertUniversalProgress += From_ConvertUniversalProgress;
              result = fromGoogle.GetWAChats(SessionName);
              fromGoogle.ConvertUniversalProgress -= From_ConvertUniversalProgress;
          }

          ToAndroid toAndroid = new ToAndroid(result, _ipAndPort, _targetPath);
          toAndroid.TransferProgress += ToAndroid_TransferProgress;
          toAndroid.InsertDb();
          // CopyAttachments copies media from the source and returns the media list, which
          // RestoreAndroid needs in order to upload those files.
          List<WAMedia> waMediaInfoToAndroidTransferList = toAndroid.CopyAttachments(_sourcePath);
          toAndroid.TransferProgress -= ToAndroid_TransferProgress;

          // InsertDb must run before Restore, because Restore pushes whatever was written under
          // targetPath.
          RestoreAndroid restore = new RestoreAndroid(_ipAndPort, _serialNumber, _targetPath, waMediaInfoToAndroidTransferList);
          restore.UploadProgress += RestoreAndroid_UploadProgress;
          bool rs = restore.Restore();
          restore.UploadProgress -= RestoreAndroid_UploadProgress;
          if (rs) {
              // The success count is the number of chats returned by the source, not the number of
              // messages in them.
              ResultDataManager.Instance.AddSuccessCount(result.Count);
          } else {
              // On failure, every chat is recorded as a transfer failure keyed by its ChatAccount.
              result.ForEach(i => {
                  ResultDataManager.Instance.Record(TransmissionType.NoMessage, EnumTransferResult.transfer_failure, i.ChatAccount);
              });
          }

          return rs;          
      }

      /// <summary>
      /// 整合转移的语音电话记录
      /// </summary>
      public bool TransCallLogRestore(List<string> CallNumber, Dictionary<string,string> CallDic) {
          // CallNumber is only checked for emptiness, and the records that are actually read are
          // chosen by CallDic.
          if (CallNumber.Count == 0) {
              return false;
          }
          //需要转移的语音记录
          List<call_log> result = new List<call_log>();
          if (_android) {
              FromAndroid fromAndroid = new FromAndroid(_sourcePath);
                fromAndroid.ConvertUniversalProgress += From_ConvertUniversalProgress;
              result = fromAndroid.GetSessionCalls(CallDic);
                fromAndroid.ConvertUniversalProgress -= From_ConvertUniversalProgress;
          } else {
              FromGoogleBackup fromGoogle = new FromGoogleBackup(_sourcePath);
                fromGoogle.ConvertUniversalProgress += From_ConvertUniversalProgress;
                result = fromGoogle.GetSessionCalls(CallDic);
                fromGoogle.ConvertUniversalProgress -= From_ConvertUniversalProgress;
          }

          ToAndroid toAndroid = new ToAndroid(result, _ipAndPort, _targetPath);
          toAndroid.TransferProgress += ToAndroid_TransferProgress;
          toAndroid.InsertCallDb();
          toAndroid.TransferProgress -= ToAndroid_TransferProgress;

          // Call logs carry no attachments, so no media list is given to RestoreAndroid.
          RestoreAndroid restore = new RestoreAndroid(_ipAndPort, _serialNumber, _targetPath, null);
          restore.UploadProgress += RestoreAndroid_UploadProgress;
          bool rs = restore.Restore();
          restore.UploadProgress -= RestoreAndroid_UploadProgress;
          if (rs) {
              ResultDataManager.Instance.AddSuccessCount(result.Count);
          } else {
              result.ForEach(i => {
                  // Failed call records are keyed by call_id, since they have no chat account.
                  ResultDataManager.Instance.Record(TransmissionType.NoMessage, EnumTransferResult.transfer_failure, i.call_id);
              });
          }

          return rs;
      }

      /// <summary>
      /// Maps upload progress to arg1/20 + 80, so for example 0 gives 80 and 100 gives 85.
      /// </summary>
      void RestoreAndroid_UploadProgress(double arg1, string arg2) {
          if (MergeProgress != null) {
              MergeProgress(arg1 / 20 + 80, arg2);
          }
      }

      /// <summary>
      /// Maps database and attachment progress to arg1/40 + 40, so for example 100 gives 42.5.
      /// </summary>
      void ToAndroid_TransferProgress(double arg1, string arg2) {
          if (MergeProgress != null) {
              MergeProgress(arg1 / 40 + 40, arg2);
          }
      }

      /// <summary>
      /// Maps source-reading progress to arg1/40 with no offset, so for example 100 gives 2.5,
      /// keeping this stage below the database stage's start at 40.
      /// </summary>
      void From_ConvertUniversalProgress(double arg1, string arg2) {
          if (MergeProgress != null) {
              MergeProgress(arg1 / 40, arg2);
          }
      }
  }
}
