namespace Core.Samsung.Model
{
    /// <summary>
    /// Stages reported in the flashing progress event.
    /// </summary>
    public enum FlashStep
    {
        Extract = 0,
        ExtractAP = 1,
        BaleAP = 2,
        FlashRom = 3,
        // The Extract module's names for the same steps.
        ExtractingSoft = Extract,
        ExtractingUserData = ExtractAP,
        WaitingMemoryDone = BaleAP,
        StartFlash = FlashRom
    }
}
