/*
 * One selectable order row in the replace-product dialog. IsSelected and isEnabel raise change
 * notifications through SetProperty, while the identifiers and display strings are plain
 * properties filled when the row is built.
 */
using Module.Base.Model;
using System.Collections.Generic;

namespace Module.Base.Activity.ViewModel
{
	public class ProductModel : ModelBase
	{
		private bool isSelected;
		public bool IsSelected
		{
			get { return isSelected; }
			set { SetProperty(ref isSelected, value); }
		}
		public int ProductID { get; set; }
		public List<string> FeatureCode { get; set; }
		public string OrderID { get; set; }
		public string LimitStr { get; set; }
		public string ExpiredTime { get; set; }
		private bool _isenable;
		public bool isEnabel
		{
			get { return _isenable; }
			set { SetProperty(ref _isenable, value); }
		}
	}
}
