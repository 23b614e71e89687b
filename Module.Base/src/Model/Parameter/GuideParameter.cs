using Module.Base.Enums;
using Project.Enums.Control;

namespace Module.Base.Model.Parameter
{
	public class GuideParameter : NavigateParameterBase
	{
		/// <summary>
		/// 下一界面要显示的区域名称
		/// </summary>
		public string NextRegionName { get; set; }

		/// <summary>
		/// 上一界面要显示的区域名称
		/// </summary>
		public string PreRegionName { get; set; }

		/// <summary>
		/// 下一界面名称
		/// </summary>
		public NavigationName NextViewName { get; set; }

		/// <summary>
		/// 上一界面名称
		/// </summary>
		public NavigationName PreViewName { get; set; }

		/// <summary>
		/// 品牌
		/// </summary>
		public BrandEnum BrandEnum { get; set; }

		/// <summary>
		/// 选中的数据类型(Application-Whatsapp)
		/// </summary>
		public string SelectedCategoryString { get; set; }
	}
}
