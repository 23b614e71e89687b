using CommonServiceLocator;
using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;
using Prism.Services.Dialogs;
using Project.Enums.Control;
using Service.Google.Model;
using Service.WhatsAppGoogleBackupDecrypt;
using System.IO;

namespace Module.Extract.ViewModel.DialogWindow
{
    /// <summary>
    /// Unlocks an encrypted WhatsApp backup with its key file: the key is put where the backup's
    /// readers look for it and the message database is decrypted beside the backup; a key that
    /// does not open it is taken away again and the dialog stays open.
    /// </summary>
    public class GoogleRestorePasswordViewModel : DialogWindowBase
    {
        private InfoModel _backup;

        private string _keyPath;
        public string KeyPath { get => _keyPath; set => SetProperty(ref _keyPath, value); }

        private string _errorTip;
        public string ErrorTip { get => _errorTip; set => SetProperty(ref _errorTip, value); }

        public DelegateCommand OkCommand { get; }
        public DelegateCommand CancelCommand { get; }

        public GoogleRestorePasswordViewModel()
        {
            OkCommand = new DelegateCommand(() =>
            {
                if (Unlock(_backup, KeyPath))
                    CloseDialog(true);
                else
                    ErrorTip = GetResourceValue("Extract_GoogleWhatsapp_Key_Error");
            });
            CancelCommand = new DelegateCommand(() => CloseDialog(false));
        }

        public override void DialogOpened(IDialogParameters parameters)
        {
            base.DialogOpened(parameters);
            _backup = GetParameter<InfoModel>(DialogWindowParameter.Parameter);
            KeyPath = null;
            ErrorTip = null;
        }

        /// <summary>
        /// True when the key file decrypts the backup's message database (crypt12, else crypt14).
        /// </summary>
        public static bool Unlock(InfoModel backup, string keyFile)
        {
            if (backup == null || !File.Exists(keyFile))
                return false;
            string databases = Path.Combine(backup.BackupPath, "files", "Databases");
            string crypt = Path.Combine(databases, "msgstore.db.crypt12");
            if (!File.Exists(crypt))
                crypt = Path.Combine(databases, "msgstore.db.crypt14");
            string key = backup.IsAbove14 ? Path.Combine(backup.BackupPath, "key") : Path.Combine(Path.GetDirectoryName(backup.BackupPath), "key");
            string database = Path.Combine(databases, "msgstore.db");
            File.Copy(keyFile, key, true);
            if (File.Exists(crypt) && ServiceLocator.Current.GetInstance<IWhatsAppGoogleBackupDecrypt>().Decrypt(key, crypt, database))
                return true;
            File.Delete(key);
            File.Delete(database);
            return false;
        }
    }
}
