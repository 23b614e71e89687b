namespace Resource.Utilities
{
    /// <summary>
    /// Languages the switch tool knows; each has an entry in its domain, short-name and service-name tables.
    /// </summary>
    public enum LanguageType
    {
        en,
        ar,
        de,
        es,
        fr,
        ja,
        zh,
        it,
        pt
    }
}
