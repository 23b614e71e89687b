namespace Project.Events.EnableChanged
{
    /// <summary>
    /// Only one reason exists; adding a value requires every subscriber to handle it.
    /// </summary>
    public enum EnableChangedType
    {
        //切换语言
        SwitchLanguage,
        // The shell publishes the home page's global controls (the language switch) under one name and
        // reads them under the other.
        Global = SwitchLanguage,
        ForbidLanguage = SwitchLanguage
    }
    public class EnableChangedPublishEvent : EventBase<EnableChangedModel>
    {

    }
    public class EnableChangedModel
    {
        public EnableChangedType ChangedType { get; set; }
        public bool IsEnable { get; set; }
    }
}
