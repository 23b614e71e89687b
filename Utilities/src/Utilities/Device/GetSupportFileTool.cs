/*
 * Maps a category key string to a semicolon-separated list of wildcard patterns, with a second
 * list per category from GetConvertFile. GetSupportFile also reports through out flags whether the
 * category takes video and audio. The result can depend on whether the device takes video and on
 * FLAC support. A key not listed returns an empty string, and both flags are false.
 */
namespace Utilities.Device
{
    public static class GetSupportFileTool
    {
        /// <summary>
        /// DeviceSupportVideo matters only for Category_AllMedia and Category_PodCasts. supportflac
        /// appends "*.flac" only for AllMedia, Music and Playlist; each of those lists ends in ";",
        /// so the appended entry stays separated.
        /// </summary>
        public static string GetSupportFile(string category,out bool SupportVideo ,out bool SupportAudio,bool DeviceSupportVideo,bool supportflac=false)
        {
            var filepattern = "";

            switch (category)
            {
                case "Category_AllMedia":
                    if (DeviceSupportVideo)
                    {
                        filepattern = "*.amr;*.mp3;*.m4a;*.m4b;*.m4r;*.m4p;*.mp4;*.m4v;*.mov;*.epub;*.pdf;*.png;*.jpg;*.jpeg;*.gif;*.bmp;*.tiff;*.ipa;*.pxl;*.heic;*.mpg;*.aif;";
                    }
                    else
                    {
                        filepattern = "*.amr;*.mp3;*.m4a;*.m4b;*.m4r;*.m4p;*.epub;*.pdf;*.png;*.jpg;*.jpeg;*.gif;*.bmp;*.tiff;*.heic;*.ipa;*.pxl;*.aif;";
                    }
                    if (supportflac)
                    {
                        filepattern +="*.flac";
                    }
                    // Both flags are true for AllMedia even when DeviceSupportVideo is false and
                    // the list has no video types.
                    SupportVideo = true;
                    SupportAudio = true;
                    break;
                case "Category_Music":
                    filepattern = "*.mp3;*.m4a;*.m4b;*.m4r;*.m4p;*.aif;*.mp2;";
                    if (supportflac)
                    {
                        filepattern +="*.flac";
                    }
                    SupportVideo = false;
                    SupportAudio = true;
                    break;
                case "Category_Playlist":
                    filepattern = "*.mp3;*.m4a;*.m4b;*.m4r;*.m4p;*.aif;";
                    if (supportflac)
                    {
                        filepattern +="*.flac";
                    }
                    SupportVideo = false;
                    SupportAudio = true;
                    break;
                case "Category_Movies":
                // These five video categories share one pattern through case fall-through, and all
                // report video only.
                case "Category_MusicVideo":
                case "Category_TVShow":
                case "Category_HomeVideo":
                case "Category_PhotoVideo":
                    filepattern = "*.mp4;*.m4v;*.mov;";
                    SupportVideo = true;
                    SupportAudio = false;
                    break;
                case "Category_PodCasts":
                    // With video, the break inside the if skips the audio-only assignments that
                    // follow.
                    if (DeviceSupportVideo)
                    {
                        filepattern = "*.mp3;*.m4a;*.m4v;";
                        SupportVideo = true;
                        SupportAudio = true;
                        break;
                    }
                    filepattern = "*.mp3;";
                    SupportVideo = false;
                    SupportAudio = true;
                    break;
                case "Category_Ringtone":
                    filepattern = "*.m4r;";
                    SupportVideo = false;
                    SupportAudio = true;
                    break;
                case "Category_Audiobook":
                    filepattern = "*.mp3;*.m4b;*.m4a;*.m4p";
                    SupportVideo = false;
                    SupportAudio = true;
                    break;
                case "Category_iTunesU":
                    filepattern = "*.mp3;*.m4v;*.mp4;*.m4a;";
                    SupportVideo = true;
                    SupportAudio = true;
                    break;
                case "Category_iBooks":
                    filepattern = "*.epub;*.pdf;*.ibooks";
                    SupportVideo = false;
                    SupportAudio = false;
                    break;
                case "Category_Applications":
                    filepattern = "*.ipa;*.pxl;";
                    SupportVideo = false;
                    SupportAudio = false;
                    break;
                case "Category_VoiceMemos":
                    filepattern = "*.m4a";
                    SupportVideo = false;
                    SupportAudio = true;
                    break;
                case "Category_Photos":
                    // The photo list also includes mov and mp4, which is why SupportVideo is true
                    // here.
                    filepattern = "*.png;*.jpg;*.jpeg;*.gif;*.bmp;*.tiff;*.heic;*.webp;*.mov;*.mp4";
                    SupportVideo = true;
                    SupportAudio = false;
                    break;
                // Also reached for a null category, because a switch on a null string matches only
                // default.
                default:                    
                    filepattern = "";
                    SupportVideo = false;
                    SupportAudio = false;
                    break;
            }
            return filepattern;
        }
        /// <summary>
        /// Takes no out flags. Categories not listed here, such as Photos, iBooks and Applications,
        /// return "".
        /// </summary>
        public static string GetConvertFile(string category)
        {
            var filepattern = "";

            switch (category)
            {
                case "Category_AllMedia":
                    // A type can appear in both methods' lists for the same category; "*.m4a" is
                    // in both AllMedia lists.
                    filepattern = "*.wav;*.wma;*.rm;*.mdi;*.mov;*.wmv;*.rmvb;*.mkv;*.avi;*.flv;*.aac;*.ogg;*.ac3;*.flac;*.mka;*.webm;*.3gp;*.m4a;*.m4b;*.m4r;*.m4p;*.m4v;*.mpg;";
                    break;
                case "Category_Music":
                    filepattern = "*.wav;*.wma;*.rm;*.mdi;*.flac;*.aac;*.ac3;*.amr;*.ape;*.ogg;*.aac;*.mka;*.webm;";
                    break;
                case "Category_Playlist":
                    filepattern = "*.wav;*.wma;*.rm;*.mdi;*.wmv;*.rmvb;*.mkv;*.avi;*.flv;*.aac;*.ac3;*.flac;*.mka;";
                    break;
                case "Category_Movies":
                case "Category_MusicVideo":
                case "Category_TVShow":
                case "Category_HomeVideo":
                case "Category_PhotoVideo":
                    filepattern = "*.rm;*.wmv;*.rmvb;*.mkv;*.avi;*.flv;*.3gp;*.mpg;*.webm";
                    break;
                case "Category_PodCasts":
                    filepattern = "*.rm;*.wav;*.wma;*mdi;*.wmv;*.mkv;*.flv;";
                    break;
                case "Category_Ringtone":
                    // The ringtone list includes mp3, m4a and m4r itself, on top of the other
                    // audio types.
                    filepattern = "*.mp3;*.m4a;*.wav;*.wma;*.rm;*.mdi;*.ogg;*.aac;*.ac3;*.flac;*.m4r;";
                    break;
                case "Category_Audiobook":
                    filepattern = "*.wav;*.wma;*.rm;*mdi;";
                    break;
                case "Category_VoiceMemos":
                    filepattern = "*.mp3";
                    break;
                case "Category_iTunesU":
                    filepattern = "*.wav;*.wma;*mdi;*.mov;*.rm;*.wmv;*.rmvb;*.mkv;*.avi;*.flv;";
                    break;
                default:
                    filepattern = "";
                    break;
            }
            return filepattern;
        }
    }
}
