/*
 * Provides the base for export jobs: it holds the device number and the category-to-items data
 * that subclasses set, and it raises category, item-name, progress and finished events.
 * StartExport runs the subclass's OnStartExport synchronously and raises ExportFinishedEvent with
 * true once that call returns. The static ExportPath is shared by all exports. BeginTransmission
 * builds it from the configured default folder plus a timestamped subfolder, and GetExportPath
 * calls BeginTransmission lazily before it returns and creates a per-category subfolder.
 */
using System;
using System.Collections.Generic;
using Project.Enums.Data;
using Utilities;
using Utilities.AppTool;
using Utilities.Config;
using Utilities.Extensions;
using Utilities.FileOperation;
using Utilities.ThreadOperation;

namespace Service.Export.ExportService
{
    public abstract class ExportBase : ThreadControl
    {
        protected string _deviceNumber;

        protected Dictionary<DataCategory, List<object>> _exportData;
        
        /// <summary>
        /// Subclasses raise these only through the protected On* helpers below; the
        /// null-conditional invoke means that having no subscribers is not an error.
        /// </summary>
        public event Action<DataCategory> ExportCategoryEvent;
        public event Action<double> ExportProgressChangedEvent;
        public event Action<string> ExportItemNameEvent;
        public event Action<bool> ExportFinishedEvent;

        /// <summary>
        /// If OnStartExport throws, the exception propagates and ExportFinishedEvent is not raised.
        /// </summary>
        public void StartExport()
        {
            OnStartExport();

            ExportFinishedEvent?.Invoke(true);
        }

        protected void OnExportCategoryEvent(DataCategory value)
        {
            ExportCategoryEvent?.Invoke(value);
        }

        protected void OnExportProgressChangedEvent(double value)
        {
            ExportProgressChangedEvent?.Invoke(value);
        }

        protected void OnExportItemNameEvent(string name)
        {
            ExportItemNameEvent?.Invoke(name);
        }

        protected abstract void OnStartExport();


        /// <summary>
        /// Static, so every ExportBase subclass writes under the same root until BeginTransmission
        /// runs again.
        /// </summary>
        public static string ExportPath { get;private set; }

        public static void BeginTransmission()
        {
            ExportPath = ConfigTool.Instance.GetValueOfSecondNode<string>(CRootKey.CDataSetKey, CSecondNodeKey.CDefaultExportPath);

            // When no default is configured, the user's Personal folder is used and saved back to
            // configuration, so later runs read it directly.
            if (string.IsNullOrEmpty(ExportPath))
            {
                ExportPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                ConfigTool.Instance.SetValueOfSecondNode(CRootKey.CDataSetKey, CSecondNodeKey.CDefaultExportPath, ExportPath, true);
            }

            // Appends a subfolder named with a fixed prefix and a 14-digit local timestamp down to
            // the second, so each call starts a new export root.
            ExportPath = ExportPath.Combine($"DroidKit - {DateTime.Now.ToString("yyyyMMddHHmmss")}");
        }

        /// <summary>
        /// Maps the category to a localized folder name under ExportPath. Photo and Photo_System
        /// share one folder, and categories with no case or an empty resource value use "Unknown".
        /// For example, Audio gives ExportPath combined with the Music resource text.
        /// </summary>
        public static string GetExportPath(DataCategory dataCategory)
        {
            if (string.IsNullOrEmpty(ExportPath))
            {
                BeginTransmission();
            }

            string categoryName = string.Empty;

            switch (dataCategory)
            {
                case DataCategory.Photo:
                case DataCategory.Photo_System:
                    categoryName = Resource.Utilities.ResourceManager.GetResourceValue("Data_Category_Photo");
                    break;
                case DataCategory.Audio:
                    categoryName = Resource.Utilities.ResourceManager.GetResourceValue("Data_Category_Music");
                    break;
                case DataCategory.Video:
                    categoryName = Resource.Utilities.ResourceManager.GetResourceValue("Data_Category_Video");
                    break;
                case DataCategory.Document:
                    categoryName = Resource.Utilities.ResourceManager.GetResourceValue("Data_Category_Document");
                    break;
                case DataCategory.Message:
                    categoryName = Resource.Utilities.ResourceManager.GetResourceValue("Data_Category_Message");
                    break;
                case DataCategory.MessageAttachment:
                    categoryName = Resource.Utilities.ResourceManager.GetResourceValue("Data_Category_MessageAttachment");
                    break;
                case DataCategory.Calendar:
                    categoryName = Resource.Utilities.ResourceManager.GetResourceValue("Data_Category_Calendar");
                    break;
                case DataCategory.Contact:
                    categoryName = Resource.Utilities.ResourceManager.GetResourceValue("Data_Category_Cotact");
                    break;
                case DataCategory.CallLog:
                    categoryName = Resource.Utilities.ResourceManager.GetResourceValue("Data_Category_CallLog");
                    break;
                case DataCategory.Line:
                    categoryName = Resource.Utilities.ResourceManager.GetResourceValue("Data_Category_Line");
                    break;
                case DataCategory.LineAttachment:
                    categoryName = Resource.Utilities.ResourceManager.GetResourceValue("Data_Category_LineAttachment");
                    break;
                case DataCategory.WhatsApp:
                    categoryName = Resource.Utilities.ResourceManager.GetResourceValue("Data_Category_WhatsApp");
                    break;
                case DataCategory.WhatsAppAttachment:
                    categoryName = Resource.Utilities.ResourceManager.GetResourceValue("Data_Category_WhatsAppAttachment");
                    break;
                case DataCategory.APK:
                    categoryName = Resource.Utilities.ResourceManager.GetResourceValue("Data_Category_APK");
                    break;
                case DataCategory.Books:
                    categoryName = Resource.Utilities.ResourceManager.GetResourceValue("Data_Category_Books");
                    break;
                case DataCategory.Zip:
                    categoryName = Resource.Utilities.ResourceManager.GetResourceValue("Data_Category_Zip");
                    break;
                case DataCategory.WifiPassword:
                    categoryName = Resource.Utilities.ResourceManager.GetResourceValue("Data_Category_WiFi");
                    break;
            }

            if (categoryName.IsNullOrEmpty())
            {
                categoryName = "Unknown";
            }

            string savePath = ExportPath.Combine(categoryName);

            // Directory.CreateDirectory also creates missing parent folders and does nothing if
            // the folder already exists, so callers can write to the returned path at once.
            System.IO.Directory.CreateDirectory(savePath);

            return savePath;
        }
    }
}
