namespace Service.RG.Config
{
    /// <summary>The licensed features of the iOS side, each checked and counted per device.</summary>
    public enum FeatureType
    {
        QualityInspection
    }
}
