/*
 * Answers two event-aggregator requests with device-registration handlers. The private constructor
 * subscribes to CheckRegistedPubSubEvent and CommitDevicePubSubEvent. Each publisher supplies a
 * delegate that RG invokes with its own handler: OnCheck for order verification and OnCommit for
 * consuming a device. Both handlers resolve IRegisterService from the service locator. The
 * subscriptions exist only once Instance has first been read, so it must be touched before those
 * events are published.
 */
using CommonServiceLocator;
using Service.DllResSvrLibrary;
using Module.Base.Activity.Model;
using Prism.Events;
using Project.Events;
using System;
using Utilities.ThreadInvoke;

namespace Project.Shell.Utilities
{
    public class RG
    {
        private static RG _rg;

        public static RG Instance
        {
            get
            {
                if (_rg != null)
                {
                    return _rg;
                }
                return _rg = new RG();
            }
        }
        private RG()
        {
            var eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            //检查注册事件            
            eventAggregator.GetEvent<CheckRegistedPubSubEvent>().Subscribe(this.OnCheckRegistedPubSubEvent);
            //验证数量
            eventAggregator.GetEvent<CommitDevicePubSubEvent>().Subscribe(this.OnCommitDevicePubSubEvent);
        }

       

        

        private void OnCommitDevicePubSubEvent(Action<Action<CommitInfo>> obj)
        {
            //验证之后，返回一个委托
            if (obj != null)
            {
                obj.Invoke(this.OnCommit);
            }
        }

        private void OnCheckRegistedPubSubEvent(Action<Func<object,VerifyResult>> obj)
        {
            obj.Invoke(this.OnCheck);
        }

        private VerifyResult OnCheck(object arg)
        {
            var registerService = ServiceLocator.Current.GetInstance<IRegisterService>();
            // arg must be a VerifyModel; its DeviceID and Feature go straight to VerifyOrder, and
            // that result is returned synchronously to the caller.
            VerifyModel verifyModel = arg as VerifyModel;

            return registerService.VerifyOrder(verifyModel.DeviceID,verifyModel.Feature);
        }

        private void OnCommit(object arg)
        {
            // The consume call is wrapped in FunctionInvoke.InvokeByThread, and OnCommit returns
            // nothing to the publisher.
            FunctionInvoke.InvokeByThread(() =>
            {
                var registerService = ServiceLocator.Current.GetInstance<IRegisterService>();
                CommitInfo commitInfo = arg as CommitInfo;
                registerService.ComsumeDevice(commitInfo.DeviceNumber, commitInfo.DeviceName, commitInfo.featureCode);
            });
        }
    }
}
