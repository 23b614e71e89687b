/*
 * Appends plain-text log lines to update.txt in a folder chosen at run time, through a lazily
 * created single instance.
 */
using System;
using System.IO;

namespace Update.Utilities
{
   public class LogMesage
   {
      private static LogMesage _logMesage;
      public static LogMesage Instance
      {
         get
         {
            if(_logMesage != null)
            {
               return _logMesage;
            }
            else
            {
               _logMesage = new LogMesage();
               return _logMesage;
            }
         }
      }

      private const string _logFileName = "update.txt";
      private string _logPath;

      private LogMesage()
      {

      }

      /// <summary>
      /// Must run before Write, which uses the path set here; it also records the start time in
      /// UTC.
      /// </summary>
      public void Init(string saveFolder)
      {
         _logPath = Path.Combine(saveFolder, _logFileName);

         Write(string.Format("perform update: {0}", DateTime.Now.ToUniversalTime()));
      }

      /// <summary>
      /// Each call opens and closes the file in append mode.
      /// </summary>
      public void Write(string msg)
      {
         using (StreamWriter sw = new StreamWriter(_logPath, true))
         {
            sw.WriteLine(msg);
         }
      }
   }
}
