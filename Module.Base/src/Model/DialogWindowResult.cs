using Prism.Services.Dialogs;

namespace Module.Base.Model
{
	/// <summary>
	/// 弹出窗口处理完成返回的结果集
	/// </summary>
	public class DialogWindowResult
	{
		/// <summary>
		/// buttonResult，点击确定返回的结果
		/// </summary>
		public bool Result { get; set; }
		/// <summary>
		/// 弹出窗口返回的参数
		/// </summary>
		public IDialogParameters Parameters { get; set; }
	}
}
