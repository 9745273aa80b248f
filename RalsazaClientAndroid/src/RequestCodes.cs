/*
 * Request codes for activities started for a result; each value must differ so that results can be
 * told apart.
 */
namespace Ralsaza.Client.Android
{
    internal static class RequestCodes
    {
        internal const int KEY_DETAILS_ACTIVITY = 0;
        internal const int KEY_INFO_ACTIVITY = 1;
        internal const int JOURNUMBERS_ACTIVITY = 2;
        internal const int SCHEDULE_ACTIVITY = 4096;
    }
}
