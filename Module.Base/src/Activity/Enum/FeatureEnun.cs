// Written from the callers: each member is one the code names.
namespace Module.Base.Activity.Enum
{
    /// <summary>
    /// What a licence covers, as FeatureNameTool names it: one feature, the toolkit, or the full
    /// toolkit.
    /// </summary>
    public enum FeatureEnun
    {
        feature,
        Toolkit,
        fullToolkit
    }
}
