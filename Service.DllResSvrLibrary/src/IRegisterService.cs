/*
 * Declares the registration service contract that the rest of the program resolves through the
 * service locator. It covers activating and binding orders by email and order ID, syncing and
 * listing local order and feature data, consuming devices against features, keeping a local list
 * of committed devices, and tracking usage counters. Server failures surface through ErrorEvent.
 */
using Project.DB.Config.Model;
using Service.DllResSvrLibrary.Model;
using Service.DllResSvrLibrary.Resister;
using System;
using System.Collections.Generic;

namespace Service.DllResSvrLibrary
{
    public interface IRegisterService
    {
        /// <summary>
        /// Qualified with Resister because the unqualified VerifyResult in this namespace resolves
        /// to the flag class returned by VerifyOrder, not to the HTTP result class raised here.
        /// </summary>
        event Action<Resister.VerifyResult> ErrorEvent;


        /// <summary>
        /// 从服务端获取最新注册信息
        /// </summary>
        bool SyncRegisterInfo(Action<List<CurrentExpiredFeature>> action=null);
        List<OrderInfo> ActivateFeature(string email, string orderid);

        List<OrderInfomation> GetAllOrderInfo();

        int RemoveOrderInfo(string OrderID);

        /// <summary>
        /// Binds is passed by ref, so an implementation can replace the caller's list of register
        /// IDs alongside the returned product configs.
        /// </summary>
        List<ProductConifginfo> BindFeature(string email, string orderid, ref List<int> Binds);

        List<CurrentExpiredFeature> GetAllProduct();


        void ComsumeDevice(string DeviceNumber, string DeviceName, string FeaturCode);
        VerifyResult VerifyOrder(string deviceNumber, string featurCode) ;

        List<CommitDeviceModel> GetCommitDeviceList();
        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="commitDevice"></param>
        /// <returns></returns>
        int InsertCommit(CommitDeviceModel commitDevice);
        /// <summary>
        /// 删除提交
        /// </summary>
        /// <param name="commitDevice"></param>
        /// <returns></returns>
        int DeleteCommitData(CommitDeviceModel commitDevice);

        /// <summary>
        /// 本地消费
        /// </summary>
        int ConsumLocalRecoredDevice(string email, string Orderid, string deviceNumber, List<int> registerList, string DeviceName);


        bool UpdatelocalProductConfig(string featrueName, int newProductionID);

        (int upgradeUsedCounter, int cleanUsedCounter) ReadUsedTimes();

        void UpdateUsedTimes(string key, int count);
        bool AddRemoveFeature(int productID, string featureCode);

        void SyncSingleOrder(List<OrderInfo> orderInfo, string email, string Orderid);
    }

   

   
}
