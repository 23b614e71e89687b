/*
 * Process-wide singleton that opens Prism dialogs by name on the UI dispatcher and asks dialogs to
 * close by raising a key-carrying event. OpenDialogWindow tags the parameters with a Guid entry,
 * which defaults to the window name. CloseDialogWindow raises CloseDialogWindowEvent with a key on
 * a worker task, so subscribers compare it with the Guid a dialog was opened with.
 */
using CommonServiceLocator;
using Module.Base.Model;
using Project.Enums.Control;
using Prism.Services.Dialogs;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace Module.Base.Utilities
{
	public class DialogWindowTool
	{
		#region Singleton
		private static DialogWindowTool _dialogWindowTool;
		private static object _lockInit = new object();
		#endregion

		#region Event
		public event Action<string> CloseDialogWindowEvent;
		#endregion

		#region Property
		/// <summary>
		/// 获取单例
		/// </summary>
		public static DialogWindowTool Instance
		{
			get
			{
				if (_dialogWindowTool == null)
				{
					lock (_lockInit)
					{
						if (_dialogWindowTool == null)
						{
							_dialogWindowTool = new DialogWindowTool();
						}
					}
				}
				return _dialogWindowTool;
			}
		}
		#endregion

		#region Constructor
		private DialogWindowTool()
		{
		}
		#endregion

		#region Method
		/// <summary>
		/// 打开弹出窗口
		/// </summary>
		/// <param name="windowName"> 窗口名称 </param>
		/// <param name="parameter"> 窗口参数 </param>
		/// <param name="guid"> 弹出框guid，不指定的话使用窗口名称作为guid </param>
		/// <param name="isShowDialog"> true:显示并突出来，false:不突出来 </param>
		public DialogWindowResult OpenDialogWindow(DialogWindowName windowName, DialogParameters parameter, string guid = "", bool isShowDialog = true)
		{
			// Null parameters become a new collection so the Guid entry can be added.
			if (parameter == null)
				parameter = new DialogParameters();

			if (string.IsNullOrEmpty(guid))
				guid = windowName.ToString();

			// A Guid entry already in the parameters takes precedence over the guid argument.
			if (!parameter.ContainsKey(DialogWindowParameter.Guid.ToString()))
				parameter.Add(DialogWindowParameter.Guid.ToString(), guid);

			DialogWindowResult result = new DialogWindowResult();
			// Invoke blocks until the delegate finishes. With ShowDialog the callback has run by
			// then, so result is filled. With Show, result is returned at once and filled when the
			// window closes. If Application.Current is null, nothing runs and Result stays false.
			Application.Current?.Dispatcher.Invoke(() =>
			{
				IDialogService dialogService = ServiceLocator.Current.GetInstance<IDialogService>();
				if (isShowDialog)
					dialogService.ShowDialog(windowName.ToString(), parameter, (dialogResult) =>
					{
						result.Result = dialogResult == null ? false : dialogResult.Result == ButtonResult.OK;
						result.Parameters = dialogResult.Parameters;
					});
				else
					dialogService.Show(windowName.ToString(), parameter, (dialogResult) =>
					{
						result.Result = dialogResult == null ? false : dialogResult.Result == ButtonResult.OK;
						result.Parameters = dialogResult.Parameters;
					});
			});

			return result;
		}

		/// <summary>
		/// 关闭弹出窗口
		/// </summary>
		/// <param name="windowName"> 窗口名称 </param>
		public void CloseDialogWindow(DialogWindowName windowName)
		{
			// Closing by window name reaches dialogs that were opened without an explicit guid,
			// because the name is their default key.
			CloseDialogWindow(windowName.ToString());
		}

		/// <summary>
		/// 关闭弹出窗口
		/// </summary>
		/// <param name="guid"> 窗口唯一标识 </param>
		public void CloseDialogWindow(string guid)
		{
			// Handlers run on a thread-pool task, and this call returns without waiting for them.
			Task.Factory.StartNew(() =>
				CloseDialogWindowEvent?.Invoke(guid));
		}
		#endregion
	}
}
