/*
 * Backs the expired-feature dialog. When the dialog opens, it reads a list of expired features
 * from the dialog parameters and rebuilds ExpiredOrders with one ExpiredProductModel per entry.
 * Each entry is named through FeatureNameTool.GetName, and its order number is placed into a
 * localized template. OKCommand closes the dialog with true.
 */
using Module.Base.Activity.Enum;
using CommonServiceLocator;
using Module.Base.Activity.Model;
using Module.Base.Activity.Utilities;
using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;
using Prism.Services.Dialogs;
using Service.DllResSvrLibrary;
using Service.DllResSvrLibrary.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Project.Enums.Control;
namespace Module.Base.Activity.ViewModel
{
	public class ExpiredFeatureViewModel : DialogWindowBase
	{
        public ObservableCollection<ExpiredProductModel> ExpiredOrders { get; } = new ObservableCollection<ExpiredProductModel>();
		public DelegateCommand OKCommand { get; set; }
		public ExpiredFeatureViewModel()
		{
			OKCommand = new DelegateCommand(OnOk);
		}
		void OnOk()
		{
			CloseDialog(true);
		}
		public override void DialogOpened(IDialogParameters parameters)
		{
			base.DialogOpened(parameters);
			var lst = parameters.GetValue<List<CurrentExpiredFeature>>(DialogWindowParameter.ExpiredProduct.ToString());
			CreateExpiredModel(lst);
		}
		//获取当前功能对应的过期订单
		void CreateExpiredModel(List<CurrentExpiredFeature> ExpiredFeatures)
		{
			bool istoolkit = false;
			// Cleared first, so the rows reflect only the list passed to the latest DialogOpened
			// call.
			ExpiredOrders.Clear();
			//过期的所有订单的
			ExpiredFeatures.ForEach(i =>
			{
				// The entry's FeatureName field holds a feature code. It is passed to GetName as
				// the code and also stored as FeatureCode, so an unknown code gives an empty
				// display name while Replace still has the code.
				var FeatureName = FeatureNameTool.GetName(i.FeatureName, FeatureEnun.feature, ref istoolkit);
				ExpiredOrders.Add(new ExpiredProductModel()
				{
					FeatureName = FeatureName,
					FeatureCode = i.FeatureName,
					OrderID = global::Utilities.Extensions.StringExtension.Format(GetResourceValue("DroidKit_Expired_Order"), i.OrderID),
					ProductID = i.ProductID,
					isExitsOtherOrder = i.isExitsOtherOrder
				});
			});
		}
	}
}
