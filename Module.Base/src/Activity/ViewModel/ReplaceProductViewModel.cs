/*
 * Backs the replace-product dialog. DialogOpened reads the (feature code, product ID) tuple added
 * by ExpiredProductModel and stores it as Product. CreateProductView then fills Products with each
 * order from IRegisterService that lists that code and has a bind code, marking expired and
 * over-bound orders as disabled. OK writes the selected row's product ID into the local product
 * config for the code and closes with the service's boolean result; Cancel closes with false.
 */
using CommonServiceLocator;
using Module.Base.Activity.Model;
using Module.Base.Activity.Utilities;
using Module.Base.Model.Activation.Preferences;
using Module.Base.ViewModel;
using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;
using Prism.Services.Dialogs;
using Service.DllResSvrLibrary;
using Service.DllResSvrLibrary.Model;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Utilities.EncryptAndDecrypt;
using Utilities.Extensions;

namespace Module.Base.Activity.ViewModel
{
    public class ReplaceProductViewModel : DialogWindowBase
	{
		FeatureModel Product;
		public DelegateCommand OKCommand { get; set; }
		public DelegateCommand CancelCommand { get; set; }
		public DelegateCommand<object> SwitchChangeCommand { get; set; }
		public ObservableCollection<ProductModel> Products { get; } = new ObservableCollection<ProductModel>();
		public ReplaceProductViewModel()
		{
			OKCommand = new DelegateCommand(OnOK);
			CancelCommand = new DelegateCommand(OnCancel);
			SwitchChangeCommand = new DelegateCommand<object>(OnSwitch);
		}
		void OnSwitch(object obj)
		{
			var item = obj as ProductModel;
			if (item.isEnabel == false)
			{
			}
		}
		void OnCancel()
		{
			CloseDialog(false);
		}

		void OnOK()
		{
            var SelectedProduct = Products.FirstOrDefault(j => j.IsSelected);
            var iSucess = ServiceLocator.Current.GetInstance<IRegisterService>().UpdatelocalProductConfig(Product.NameCode, SelectedProduct.ProductID);
			CloseDialog(iSucess);
		}
		public override void DialogOpened(IDialogParameters parameters)
		{
			base.DialogOpened(parameters);
			// Item1 is the feature code and Item2 the product ID, matching the tuple built in
			// ExpiredProductModel.Replace.
			var p = parameters.GetValue<ValueTuple<string, int>>(Project.Enums.Control.DialogWindowParameter.ReplaceProductParm.ToString());
			Product = new FeatureModel
			{
				NameCode = p.Item1,
				ProductID = p.Item2
			};
			CreateProductView();
		}
		void CreateProductView()
		{
			Products.Clear();
			var orders = ServiceLocator.Current.GetInstance<IRegisterService>().GetAllOrderInfo();
			orders.ForEach(i =>
			{
				if (i.Features.Contains(Product.NameCode) && i.hadBindCode)
				{
					var item = new ProductModel();
					item.ProductID = i.ProductID;
					item.FeatureCode = i.Features;
					// The stored order ID is decrypted with AESManage before it is shown.
					item.OrderID = AESManage.AESDecrypt(i.OrderID, false);
					var dateStr = "--";
					// An empty or null OverTime shows the forever text. Otherwise only its first
					// 10 characters are kept, and Substring(0, 10) needs OverTime to have at least
					// that many.
					if (String.IsNullOrEmpty(i.OverTime))
					{
						dateStr = GetResourceValue("DroidKit_User_Forever");
					}
					else
					{
						dateStr = i.OverTime.Substring(0, 10);
					}
					// The error string sets the row state. "expire" shows the expired text plus
					// usage counts and disables the row. "bind" shows the end date plus the
					// over-limit text and disables it. Anything else shows the date plus usage
					// counts and enables it. A null userDevice counts as 0 used devices.
					if ("expire".Equals(i.error))
					{
						item.ExpiredTime = GetResourceValue("Activate_Expired");
						item.LimitStr = GetResourceValue("Droick_Limited") + ": " + FeatureNameTool.GetStatus(i.Max_used_Limited, i.Max_Bind_Limited, i.userDevice == null ? 0 : i.userDevice.Count, i.alreadyBindCount);
						item.isEnabel = false;
					}
					else if ("bind".Equals(i.error))
					{
						item.ExpiredTime = GetResourceValue("DroidKit_User_Time") + ":" + dateStr;
						item.LimitStr = GetResourceValue("Activate_Morethan");
						item.isEnabel = false;
					}
					else
					{
						item.ExpiredTime = GetResourceValue("DroidKit_User_Time") + ": " + dateStr;
						item.LimitStr = GetResourceValue("Droick_Limited") + ": " + FeatureNameTool.GetStatus(i.Max_used_Limited, i.Max_Bind_Limited, i.userDevice == null ? 0 : i.userDevice.Count, i.alreadyBindCount);
						item.isEnabel = true;
					}
					Products.Add(item);
				}
			});
			// Preselects the row whose product ID came in with the dialog parameter, before Desc
			// is applied with isEnabel as its key.
			Products.FirstOrDefault(j => j.ProductID == Product.ProductID).IsSelected = true;
			Products.Desc(j => j.isEnabel);
		}
	}
}
