/*
 * Lets the user choose an export format for each data category, set a disclaimer flag and pick a
 * default export folder. Everything is stored in the data section of ConfigTool. On opening,
 * InitDefaultConfig builds the table of allowed formats per setting key. InitionPanel then builds
 * one FormatData row per category, pre-selected from the saved configuration. OK writes every
 * row's selection back and closes with true; Cancel closes with false and saves nothing.
 */
using Module.Base.Model;
using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;
using Prism.Services.Dialogs;
using Project.Enums.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Utilities.Config;
using Utilities.FileFolderDialog;

namespace Project.Shell.ViewModel.Window
{
    public class ExportFomatViewModel : DialogWindowBase
    {
        public DelegateCommand OKCommand { get; set; }
        public DelegateCommand CancelCommand { get; set; }

        public DelegateCommand PathChangeCommand { get; set; }
        private string _ButtonContent;

        public string ButtonContent
        {
            get { return _ButtonContent; }
            set { SetProperty(ref _ButtonContent, value); }
        }

        private bool _IsDisClaimer;

        public bool IsDisClaimer
        {
            get { return _IsDisClaimer; }
            set { SetProperty(ref _IsDisClaimer, value); }
        }

        private string _exportPath;

        public string ExportPath
        {
            get { return _exportPath; }
            set { SetProperty(ref _exportPath, value); }
        }

        public ObservableCollection<FormatData> formatDatas { get; } = new ObservableCollection<FormatData>();

        public ExportFomatViewModel()
        {
            OKCommand = new DelegateCommand(OnOk);
            CancelCommand = new DelegateCommand(OnCancel);
            PathChangeCommand = new DelegateCommand(OnPathChange);
        }

        /// <summary>
        /// A blank or whitespace result from the folder dialog leaves the current ExportPath
        /// unchanged.
        /// </summary>
        private void OnPathChange()
        {
            string result = ChooseDialogTool.OpenSelectFolderDialog("");
            if (!string.IsNullOrWhiteSpace(result))
            {
                ExportPath = result;
            }
        }

        private void OnCancel()
        {

            CloseDialog(false);
        }

        /// <summary>
        /// Each row must have a selected format, because First throws InvalidOperationException
        /// when none is selected. The disclaimer flag is always written. The export path is written
        /// only when it is non-blank, so a blank field keeps the path stored earlier.
        /// </summary>
        private void OnOk()
        {
            foreach (var p in formatDatas)
            {
                ConfigTool.Instance.SetValueOfSecondNode(CRootKey.CDataSetKey, p.SettingKey, p.FormatType.First(f => f.IsSelected).FormatString, false);
            }

            ConfigTool.Instance.SetValueOfSecondNode(CRootKey.CDataSetKey, CSecondNodeKey.CDisClaimer, IsDisClaimer);

            if (!string.IsNullOrWhiteSpace(ExportPath))
            {
                ConfigTool.Instance.SetValueOfSecondNode(CRootKey.CDataSetKey, CSecondNodeKey.CDefaultExportPath, ExportPath);
            }

            CloseDialog(true);
        }

        /// <summary>
        /// Read from the dialog parameters; in this class it only decides whether the confirm
        /// button reads as Save (no data passed) or OK (data passed).
        /// </summary>
        Dictionary<DataCategory, List<object>> dataTypes;
        Dictionary<CSecondNodeKey, List<ExportFormatType>> _supportFormat;

        public override void DialogOpened(IDialogParameters parameters)
        {
            // The label is set before base.DialogOpened and again after the parameter check, so
            // the Save text is also in place while the base class runs.
            ButtonContent = GetResourceValue("Setting_saveButton");
            base.DialogOpened(parameters);
            dataTypes = parameters.GetValue<Dictionary<DataCategory, List<object>>>(Project.Enums.Control.DialogWindowParameter.CSelectedData.ToString());

            if (dataTypes == null)
            {
                ButtonContent = GetResourceValue("Setting_saveButton");
            }
            else
            {
                ButtonContent = GetResourceValue("Setting_OKButton");
            }

            // The order matters: InitionPanel indexes _supportFormat by setting key and would fail
            // if InitDefaultConfig had not built it first.
            InitDefaultConfig();
            InitionPanel();

        }

        void InitDefaultConfig()
        {

            // The table is rebuilt on every opening. Every key that InitionPanel can choose must
            // have an entry here, or the indexer throws KeyNotFoundException. The order in each
            // list is the order the options are added to a row.
            _supportFormat = new Dictionary<CSecondNodeKey, List<ExportFormatType>>();

            _supportFormat.Add(CSecondNodeKey.CExportMessageFormat,
                new List<ExportFormatType>() { ExportFormatType.HTML, ExportFormatType.XML, ExportFormatType.TXT });

            _supportFormat.Add(CSecondNodeKey.CExportEventsFormat,
                new List<ExportFormatType>() { ExportFormatType.CSV, ExportFormatType.TXT });
            _supportFormat.Add(CSecondNodeKey.CExportContactFormat,
               new List<ExportFormatType>() { ExportFormatType.VCF, ExportFormatType.CSV });
            _supportFormat.Add(CSecondNodeKey.CExportCallLogFormat,
              new List<ExportFormatType>() { ExportFormatType.HTML, ExportFormatType.XML, ExportFormatType.TXT });
            _supportFormat.Add(CSecondNodeKey.CExportWhatsAppFormat,
                            new List<ExportFormatType>() { ExportFormatType.HTML, ExportFormatType.XML, ExportFormatType.TXT });
            _supportFormat.Add(CSecondNodeKey.CExportLineFormat,
                new List<ExportFormatType>() { ExportFormatType.HTML, ExportFormatType.XML, ExportFormatType.TXT });
            _supportFormat.Add(CSecondNodeKey.CExportWifiFormat,
                new List<ExportFormatType>() { ExportFormatType.CSV, ExportFormatType.TXT });
        }

        /// <summary>
        /// 用户初始化格式选择界面
        /// </summary>
        void InitionPanel()
        {
            IsDisClaimer = ConfigTool.Instance.GetValueOfSecondNode<bool>(CRootKey.CDataSetKey, CSecondNodeKey.CDisClaimer);
            ExportPath = ConfigTool.Instance.GetValueOfSecondNode<string>(CRootKey.CDataSetKey, CSecondNodeKey.CDefaultExportPath);
            // Clearing first stops a reopened dialog from showing each category twice.
            formatDatas.Clear();

            // This list sets the order of the rows on screen: call log, contacts, messages,
            // calendar, WhatsApp, Line, then Wi-Fi.
            List<DataCategory> FormatCategorys = new List<DataCategory>();
            FormatCategorys.Add(DataCategory.CCallLog);
            FormatCategorys.Add(DataCategory.CContact);

            FormatCategorys.Add(DataCategory.CMessage);
            FormatCategorys.Add(DataCategory.CCalendar);
            FormatCategorys.Add(DataCategory.CWhatsAppChat);

            FormatCategorys.Add(DataCategory.CLineChat);
            FormatCategorys.Add(DataCategory.CWiFi);

            // keytype carries over between iterations. A category added to the list without a
            // matching case below would reuse the previous category's key and overwrite its
            // setting.
            CSecondNodeKey keytype = CSecondNodeKey.CExportMessageFormat;
            foreach (var type in FormatCategorys)
            {
                FormatData formatData = new FormatData(type);
                switch (type)
                {
                    case DataCategory.CMessage:
                        formatData.TypeName = GetResourceValue("Setting_message");
                        keytype = CSecondNodeKey.CExportMessageFormat;
                        break;
                    case DataCategory.CCalendar:
                        formatData.TypeName = GetResourceValue("Setting_calendar");
                        keytype = CSecondNodeKey.CExportEventsFormat;
                        break;
                    case DataCategory.CContact:
                        formatData.TypeName = GetResourceValue("Setting_contact");
                        keytype = CSecondNodeKey.CExportContactFormat;
                        break;
                    case DataCategory.CCallLog:
                        formatData.TypeName = GetResourceValue("Setting_calllog");
                        keytype = CSecondNodeKey.CExportCallLogFormat;
                        break;
                    case DataCategory.CWhatsAppChat:
                        formatData.TypeName = GetResourceValue("Setting_whatsapp"); keytype = CSecondNodeKey.CExportWhatsAppFormat;
                        break;
                    case DataCategory.CLineChat:
                        formatData.TypeName = GetResourceValue("Setting_line"); keytype = CSecondNodeKey.CExportLineFormat; break;
                    case DataCategory.CWiFi:
                        formatData.TypeName = GetResourceValue("Setting_Wifi"); keytype = CSecondNodeKey.CExportWifiFormat; break;
                }

                formatData.SettingKey = keytype;
                _supportFormat[keytype].ForEach(p => formatData.FormatType.Add(new FormatModel(p)));
                // The stored format string for this key is handed to the row so that the matching
                // option starts out selected.
                formatData.SetDefault(ConfigTool.Instance.GetValueOfSecondNode<string>(CRootKey.CDataSetKey, keytype));
                formatDatas.Add(formatData);
            }
        }


    }

}
