/*
 * Shows Windows Forms file and folder pickers modally and returns the chosen paths. The
 * single-file and multiselect overloads lead into OpenSelectFileDialog(filter, multiselect). A
 * cancelled dialog yields an empty list, a null single path or an empty folder string. ShowDialog
 * needs the calling thread to be STA.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Utilities.FileFolderDialog
{
    /// <summary>
    /// 文件选择器
    /// </summary>
    public static class ChooseDialogTool
    {
        public static string OpenSelectFileDialog()
        {
            // FirstOrDefault turns the empty list from a cancelled dialog into null.
            return OpenSelectFileDialog("(*.*)|*.*", false).FirstOrDefault();

        }
        public static List<string> OpenSelectFileDialog(bool multiselect)
        {
            return OpenSelectFileDialog("(*.*)|*.*", multiselect);

        }

        public static List<string> OpenSelectFileDialog(string filter, bool multiselect)
        {
            List<string> selectedFilePath = new List<string>();
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Multiselect = multiselect;
            // The filter pairs a description with a pattern separated by '|', as in "(*.*)|*.*"; a
            // malformed filter makes the setter throw ArgumentException.
            fileDialog.Filter = filter;
            DialogResult result = fileDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                foreach (string filePath in fileDialog.FileNames)
                {
                    selectedFilePath.Add(filePath);
                }
            }
            return selectedFilePath;
        }

        /// <summary>
        /// 选择文件夹
        /// </summary>
        /// <returns></returns>选择的文件夹路径
        public static string OpenSelectFolderDialog(string selectedFolder = "")
        {
            string selectedFolderPath = "";
            var folderDialog = new FolderBrowserDialog();
            folderDialog.ShowNewFolderButton = true;
            // selectedFolder preselects that folder; cancelling returns "".
            folderDialog.SelectedPath = selectedFolder;
            DialogResult result = folderDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                selectedFolderPath = folderDialog.SelectedPath;
            }
            return selectedFolderPath;
        }
    }
}
