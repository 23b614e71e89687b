/*
 * Holds one order's display data, a FeatureModel list that the constructor starts empty, and a
 * popup flag driven by two mouse commands. Time defaults to "--" until a caller sets it.
 */
using Prism.Commands;
using System.Collections.Generic;


namespace Module.Base.Model.Activation.Preferences
{
    public class OrderModel: ModelBase
	{
		public int ProductionID { get; set; }
		public string OrderID { get; set; }
		public string Email { get; set; }
		public List<FeatureModel> Features { get; set; }
		public string Limit { get; set; }
		public bool IsFullOrder { get; set; }
		private bool isLastItem;
		public bool IsLastItem
		{
			get { return isLastItem; }
			set { SetProperty(ref isLastItem, value); }
		}
		private bool isPopupOpen;
		public bool IsPopupOpen
		{
			get { return isPopupOpen; }
			set { SetProperty(ref isPopupOpen, value); }
		}
		private bool _IsFeatrue;
		public bool IsFeatrue
		{
			get { return _IsFeatrue; }
			set { this.SetProperty(ref _IsFeatrue, value); }
		}

		public DelegateCommand<object> SignOutCommand { get; set; }
		public DelegateCommand CommandMouseOver { get; set; }
		public DelegateCommand CommandMouseLeave { get; set; }

		public string Time { get; set; } = "--";
		public OrderModel()
		{
			Features = new List<FeatureModel>();
			CommandMouseOver = new DelegateCommand(OnCommandMouseOver);
			CommandMouseLeave = new DelegateCommand(OnCommandMouseLeave);
		}
		private void OnCommandMouseLeave()
		{
			IsPopupOpen = false;
		}

		/// <summary>
		/// Sets IsPopupOpen to false and then to true, so the property passes through false even if
		/// the popup was already open; mouse leave sets it back to false.
		/// </summary>
		private void OnCommandMouseOver()
		{
			IsPopupOpen = false;
			IsPopupOpen = true;
		}
	}
}
