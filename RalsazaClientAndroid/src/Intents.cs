/*
 * Names of intent extras passed between activities. The sender's put and the receiver's get must
 * use the same constant to find the data, so changing a value affects both ends.
 */
namespace Ralsaza.Client.Android
{
    internal static class Intents
    {
        internal const string MODULE_NAME = "com.ralsaza.intent.module_name";
        internal const string JOURNUMBER_LOCKID = "com.ralsaza.intent.journumber_lockid";
        internal const string KEY_INFO_ID = "com.ralsaza.intent.key_info_id";
        internal const string KEY_INFO_TYPE = "com.ralsaza.intent.key_info_type";
        internal const string KEY_INFO_NEW = "com.ralsaza.intent.key_info_new";
        internal const string SCHEDULE_FROM = "com.ralsaza.intent.schedule_from";
        internal const string SCHEDULE_TO = "com.ralsaza.intent.schedule_to";
    }
}
