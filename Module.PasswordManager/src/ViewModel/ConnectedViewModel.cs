/*
 * Handles the connected step of the password flow. It shows two tip lines and a next button for
 * the device stored in the shared ParameterPasswordManager. When the user clicks next, it checks
 * whether the device backup is already encrypted, then opens either the set-password dialog or the
 * input-password dialog. It writes the outcome into that shared parameter and moves on to the
 * finding step. If this device disconnects, the flow goes to the unconnected step, and going back
 * returns to the introduction.
 */
using Module.Base.Utilities;
using Module.Base.ViewModel.Common.Inherit;
using Module.PasswordManager.Model;
using Project.Structure.SEnum;
using NavigationName = Project.Enums.Control.NavigationName;
using DialogWindowName = Project.Enums.Control.DialogWindowName;
using DialogWindowParameter = Project.Enums.Control.DialogWindowParameter;
using Service.iOSSupport.Model;
using System;
using System.Collections.Generic;

namespace Module.PasswordManager.ViewModel
{
    public class ConnectedViewModel : ModuleConnectViewModel<ParameterPasswordManager>
    {
        protected override string NodeKey { get { return "Connect_ManageDevicePassword_Tip"; } }

        protected override DeviceData Device => ModuleParameter.device;

        protected override string ButtonTextKey { get { return "Connect_ManageDevicePassword_Next"; } }

        protected override List<Base.ViewModel.Common.Inherit.DescriptionNodeModel> CreateDescriptionNodes()
        {
            return new List<Base.ViewModel.Common.Inherit.DescriptionNodeModel>()
            {
                new Base.ViewModel.Common.Inherit.DescriptionNodeModel("Connect_ManageDevicePassword_Tip1"),
                new Base.ViewModel.Common.Inherit.DescriptionNodeModel("Connect_ManageDevicePassword_Tip2")
            };
        }

        protected override void OnClickNext()
        {
            UserTracking.Submit(CurrentModule, Core.Tracing.Enum.EventAction.button, "1");
            // Only devices whose model is Normal go on. For any other model the click is only
            // tracked, and no dialog opens.
            if (ModuleParameter.device.DeviceModel != DeviceModelEnum.Normal)
            {
                return;
            }
            // A false result means the backup is not encrypted, so the user has to set a password.
            // A true result means the existing password has to be entered.
            bool needSetNewPassword = Device.CheckDeviceBackupIsEncrypted();
            AddDialogWindowParameter(DialogWindowParameter.Device, Device);
            // Both dialogs receive DefaultPassword as false, together with the device.
            AddDialogWindowParameter(DialogWindowParameter.DefaultPassword, false);
            if (needSetNewPassword == false)
            {
                // The dialog is keyed by the device handle as a string, and the flow waits here
                // until it closes.
                var result = OpenDialogWindowWidthResult(DialogWindowName.SetPassword, ModuleParameter.device.DeviceHandle.ToString(), true);
                if (result.Result == true)
                {
                    // Records that the password was set during this flow, so the later steps can
                    // tell it apart from a password the user typed in.
                    ModuleParameter.IsSetDefaultPassword = true;
                    RequestNavigate(RegionName.PasswordManager, NavigationName.PasswordManagerFinding, Project.Structure.SEnum.NavigationAnimationType.NextForward);
                }
                else
                {
                    // If the set-password dialog did not return true, a true flag under the
                    // Password key asks for a retry. The method then calls itself and checks
                    // encryption again, so it may open the input dialog next.
                    if (result.Parameters.GetValue<bool>(DialogWindowParameter.Password.ToString()))
                    {
                        OnClickNext();
                    }
                }
            }
            else
            {
                ModuleParameter.IsSetDefaultPassword = false;
                var result = OpenDialogWindowWidthResult(DialogWindowName.InputPassword, ModuleParameter.device.DeviceHandle.ToString(), true);
                // The password is read before the result is checked, so a cancelled dialog still
                // overwrites BackupPassword with whatever value the dialog returns.
                ModuleParameter.BackupPassword = result.Parameters.GetValue<string>(DialogWindowParameter.Password.ToString());
                if (result.Result == true)
                {
                    RequestNavigate(RegionName.PasswordManager, NavigationName.PasswordManagerFinding, Project.Structure.SEnum.NavigationAnimationType.NextForward);
                }
            }
        }

        protected override void OnDeviceDisconnecting(IntPtr obj)
        {
            base.OnDeviceDisconnecting(obj);
            // The method navigates only when the device that left is the one this flow holds.
            // Other devices get the base handling alone.
            if (ModuleParameter.device.DeviceHandle == obj)
            {
                RequestNavigate(RegionName.PasswordManager, NavigationName.PasswordManagerUnConnected, Project.Structure.SEnum.NavigationAnimationType.NextForward);
            }
        }

        protected override void OnFontButtonClick()
        {
        }

        protected override void OnGoBack()
        {
            base.OnGoBack();
            RequestNavigate(RegionName.PasswordManager, NavigationName.PasswordManagerIntroduction, Project.Structure.SEnum.NavigationAnimationType.NextForward);
        }
    }
}
