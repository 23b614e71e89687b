/*
 * Lists the available interface languages, with the configured one pre-selected, and applies the
 * user's choice on Save. Saving a language that differs from the active culture switches
 * LanguageSwitchTool, publishes LanguageChanged through the event aggregator and stores the key in
 * configuration.
 */
using Module.Base.Model;
using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using Project.Events.Language;
using Resource.Utilities;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using Utilities.Config;

namespace Project.Shell.ViewModel.Window
{
    public class SwitchLanguageViewModel : DialogWindowBase
    {

        public ObservableCollection<Language> DataList { get; }
        public DelegateCommand CommandSave { get; }

        public SwitchLanguageViewModel()
        {
            DataList = new ObservableCollection<Language>();
            CommandSave = new DelegateCommand(CommandSaveExcute);
            InitLanguageList();
        }

        /// <summary>
        /// Items are ordered by LIndex. Only an item whose LKey exactly equals the stored language
        /// key is pre-selected, so an unknown or missing key leaves all items unselected.
        /// </summary>
        private void InitLanguageList()
        {
            LanguageSwitchTool.Instance.languageList.OrderBy(p => p.LIndex).ToList().ForEach(p => DataList.Add(new Language(p)));
            string culture = ConfigTool.Instance.GetValueOfSecondNode<string>(CRootKey.CDataSetKey, CSecondNodeKey.CLanguageKey);

            var currentLanguage = DataList.FirstOrDefault(p => p.languageModel.LKey == culture);
            if (currentLanguage != null)
                currentLanguage.IsSelected = true;
        }

        /// <summary>
        /// When nothing is selected, or the selection matches the active CultureName, nothing is
        /// changed or saved; the dialog closes with false in every case.
        /// </summary>
        private void CommandSaveExcute()
        {
            Language currentModel = DataList.FirstOrDefault(p => p.IsSelected);
            if (currentModel != null && currentModel.languageModel.LKey != LanguageSwitchTool.Instance.CultureName)
            {
                LanguageSwitchTool.Instance.SetLanguage(currentModel.languageModel.LKey);
                GetInstance<IEventAggregator>().GetEvent<LanguageChanged>().Publish();
                ConfigTool.Instance.SetValueOfSecondNode(CRootKey.CDataSetKey, CSecondNodeKey.CLanguageKey, currentModel.languageModel.LKey);
            }
            CloseDialog(false);
        }
    }

    /// <summary>
    /// Wraps a LanguageModel so the list can bind to its image and name and track its own selection
    /// state.
    /// </summary>
    public class Language : ModelBase
    {
        public LanguageModel languageModel;
        public ImageSource LanguageImage
        {
            get { return languageModel.LImageSource; }
        }
        public string LanguageName
        {
            get { return languageModel.LName; }
        }

        public Language(LanguageModel language)
        {
            this.languageModel = language;
        }
    }
}
