using System;

namespace IPhoneConnector.Exceptions
{
    /// <summary>The device asks for its passcode before it pairs or starts a service.</summary>
    public class IPhoneNeedInputPasscodeException : Exception
    {
        public IPhoneNeedInputPasscodeException() : base("The device needs its passcode entered.") { }
    }

    /// <summary>The installed iTunes is not compatible with the device: a newer one is needed.</summary>
    public class DownloadNewtestiTunesException : Exception
    {
        public DownloadNewtestiTunesException() : base("The iTunes version is not compatible with the device.") { }
    }

    /// <summary>The Apple mobile device driver is too old for the device.</summary>
    public class MobileDriverVersionTooLowException : Exception
    {
        public MobileDriverVersionTooLowException() : base("The Apple mobile device driver version is too low.") { }
    }
}
