using Module.Base.Model.Parameter.Dialog;
using Project.Enums.Control.ConfirmWindow;
using System.Windows.Media;

namespace Module.Base.Model.Parameter
{
	public class ConfirmWindowParameter : DialogWindowParameterBase
	{
		///<summary> 标题 </summary>
		public string tile;
		///<summary> 描述 </summary>
		public object description;
		///<summary> 提示图标 </summary>
		public ImageSource icon;
		///<summary> 提示按钮类型 </summary>
		public ConfirmWindowButtonType buttonType;
		///<summary> 确定按键文本 </summary>
		public string yesButtonContent;
		///<summary> 取消按键文本 </summary>
		public string noButtonContent;
	}
}
