/*
 * Static shortcuts that resolve IRegisterService from the global service locator on each call and
 * return its full order list or its current feature list; results and failures come from the
 * registered implementation.
 */
using CommonServiceLocator;
using Project.DB.Config.Model;
using Service.DllResSvrLibrary.Model;
using System.Collections.Generic;

namespace Service.DllResSvrLibrary.Uitility
{
    static class GetCurrentRegisterInfo
    {
        public static List<OrderInfomation> GetAllProductInfo()
        {
            return ServiceLocator.Current.GetInstance<IRegisterService>().GetAllOrderInfo();
        }

        public static List<CurrentExpiredFeature> GetCurrentUseFeatureinfo()
        {
            return ServiceLocator.Current.GetInstance<IRegisterService>().GetAllProduct();
        }

    }
}
