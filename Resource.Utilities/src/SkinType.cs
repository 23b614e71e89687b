namespace Resource.Utilities
{
    public enum SkinType
    {
        White,
        Blue
    }
}
