/*
 * Categories of Google data, with Unknown for anything outside them.
 */
namespace Core.Google.Data.Enum
{
    public enum GoogleCloudEnum
    {
        Contact,
        Photo,
        PhotoVideo,
        Calendar,
        Unknown,
    }
}
