namespace Module.Base.Activity.Model
{
    /// <summary>
    /// What a registration check asks the licence service about: the device and the feature code.
    /// </summary>
    public class VerifyModel
    {
        public string DeviceID { get; set; }

        public string Feature { get; set; }
    }
}
