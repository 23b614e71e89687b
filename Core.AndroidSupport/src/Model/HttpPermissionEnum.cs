/*
 * Android runtime permissions for storage, camera, contacts, call log, SMS and calendar, numbered
 * from zero.
 */
namespace Core.AndroidSupport.Model
{
    public enum HttpPermissionEnum
    {
        READ_EXTERNAL_STORAGE = 0,
        WRITE_EXTERNAL_STORAGE = 1,
        CAMERA = 2,
        READ_CONTACTS = 3,
        WRITE_CONTACTS = 4,
        READ_CALL_LOG = 5,
        WRITE_CALL_LOG = 6,
        READ_SMS = 7,
        READ_CALENDAR = 8,
        WRITE_CALENDAR = 9
    }
}
