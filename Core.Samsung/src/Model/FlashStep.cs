namespace Core.Samsung.Model
{
    /// <summary>
    /// Stages reported in the flashing progress event. The flash pages name the same four stages
    /// in their own words; those names share the values.
    /// </summary>
    public enum FlashStep
    {
        Extract = 0,
        ExtractAP = 1,
        BaleAP = 2,
        FlashRom = 3,

        Wait = Extract,
        Download = ExtractAP,
        Upload = BaleAP,
        Install = FlashRom,

        UPGRADE_INIT = Extract,
        UPGRADE_PIT = ExtractAP,
        UPGRADE_DOWNLOAD = BaleAP,
        UPGRADE_FLASH = FlashRom,
        // Joined by the Extract module.
        ExtractingSoft = Extract,
        ExtractingUserData = ExtractAP,
        WaitingMemoryDone = BaleAP,
        StartFlash = FlashRom,
    }
}
