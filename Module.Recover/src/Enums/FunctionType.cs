/*
 * Lists the recovery modes: none, WhatsApp, quick, deep and SD card.
 */
namespace Module.Recover.Enums
{
    public enum FunctionType
    {
        None,
        WhatsApp,
        Quick,
        Deep,
        SDCard
    }
}
