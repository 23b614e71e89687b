/*
 * Lists the data categories as bit flags on a 64-bit base, so several categories can be combined
 * into one value and tested bit by bit. Each member other than None has its own single bit; for
 * example, Contacts | Message is 0x810. All is a separate bit, not the union of the others, and
 * None is 0.
 */
using System;

namespace Service.GoogleBuffTransfer
{
    [Flags]
    public enum MenuItemCategory : long
    {
        Apps = 0x1,
        Music = 0x2,
        Calendar = 0x4,
        CallHistory = 0x8,
        Contacts = 0x10,
        Document = 0x20,
        Apk = 0x40,
        Zip = 0x80,
        iBooks = 0x100,
        Photos = 0x200,
        Ringtones = 0x400,
        Message = 0x800,
        Videos = 0x1000,
        Info = 0x2000,
        Podcasts = 0x4000,
        Notes = 0x8000,
        Bookmarks = 0x10000,
        SafariHistory = 0x20000,
        AudioBooks = 0x40000,
        Playlists = 0x80000,
        VoiceMemos = 0x100000,
        VoiceMail = 0x200000,
        PhotoVideo = 0x400000,
        Reminder = 0x800000,
        Compress = 0x1000000,
        WhatsApp = 0x2000000,
        Viber = 0x4000000,
        Line = 0x8000000,
        Wallpaper = 0x10000000,
        Alarm = 0x20000000,
        Keychain = 0x40000000,
        HomeScreenArrangement = 0x80000000,
        /// <summary>
        /// From here on the values need more than 32 bits, which the long base type allows.
        /// </summary>
        AppData = 0x100000000,
        SavedPasswords = 0x200000000,
        HealthData = 0x400000000,
        WiFiSettings = 0x800000000,
        WebsiteHistory = 0x1000000000,
        OtherSetting = 0x2000000000,
        OtherData = 0x4000000000,
        ContactsBlackList = 0x8000000000,
        GroupSMS = 0x10000000000,
        Systemnotifications = 0x20000000000,
        All = 0x40000000000,
        iTunesU = 0x80000000000,
        TVShow = 0x100000000000,
        None = 0x0
    }
}
