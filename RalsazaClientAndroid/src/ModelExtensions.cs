/*
 * Maps library model objects to the Android screens and drawables that show them. A module type
 * gives its activity and icon, a key's type and activation give its list image, and a log's event
 * type gives its icon. Keys and logs of both API versions go through the same two private helpers,
 * so V0 and V1 show the same images. ShowInfo opens the key info screen through a fragment, so
 * that fragment's OnActivityResult gets the outcome.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Ralsaza.Client.Android.Activities;
using Ralsaza.Client.Android.Activities.Passage.ApiV1.Keys;
using Ralsaza.Client.Model;
using ModelV0 = Ralsaza.Client.ApiV0.Model.Passage;
using ModelV1 = Ralsaza.Client.ApiV1.Model.Passage;
using Fragment = Android.Support.V4.App.Fragment;

namespace Ralsaza.Client.Android
{
    /// <summary>
    /// The screens and icons that belong to the library's models.
    /// </summary>
    internal static class ModelExtensions
    {
        /// <summary>
        /// Only "About" and "Usersettings" have their own screens; every other module type,
        /// including unknown ones, opens a lock screen. apiVersion 0 selects the V0 lock activity
        /// and any other value selects V1, so apiVersion 2 also opens the V1 screen.
        /// </summary>
        public static Type GetActivity(this Module module, int apiVersion)
        {
            switch (module.Type)
            {
                case "About":
                    return typeof(AboutActivity);
                case "Usersettings":
                    return typeof(SettingsActivity);
                default:
                    return apiVersion == 0 ? typeof(Activities.Passage.ApiV0.LockActivity) : typeof(Activities.Passage.ApiV1.LockActivity);
            }
        }

        /// <summary>
        /// Module types other than the two named ones, including unknown ones, get the passage
        /// icon.
        /// </summary>
        public static int GetImageId(this Module module)
        {
            switch (module.Type)
            {
                case "About":
                    return Resource.Drawable.ic_module_about;
                case "Usersettings":
                    return Resource.Drawable.ic_module_usersettings;
                default:
                    return Resource.Drawable.ic_module_passage;
            }
        }

        public static int GetImageId(this ModelV0.KeyInLock key)
        {
            return GetImageId(key.Type, key.IsActivated);
        }

        /// <summary>
        /// A V1 key counts as activated when its ActiveLocks holds at least one entry.
        /// </summary>
        public static int GetImageId(this ModelV1.DoormanKey key)
        {
            return GetImageId(key.Type, key.ActiveLocks.Any());
        }

        public static int GetContentImageId(this ModelV1.DoormanKey key)
        {
            // Only the key type decides this image; it is the activated variant whatever the key's
            // state.
            return key.Type == KeyType.Code ? Resource.Drawable.ic_content_code_activated : Resource.Drawable.ic_content_key_activated;
        }

        public static int GetIconId(this ModelV0.DoormanLog log)
        {
            return GetIconId(log.EventType);
        }

        public static int GetIconId(this ModelV1.DoormanLog log)
        {
            return GetIconId(log.EventType);
        }

        /// <summary>
        /// Opens the key's info screen for a result, which the fragment receives.
        /// </summary>
        public static void ShowInfo(this ModelV1.DoormanKey key, Fragment fragment, Activity activity)
        {
            // The key's Id and its type as an int are passed as extras so the info screen knows
            // which key to show.
            var intent = new Intent(activity, typeof(KeyInfoActivity))
                .PutExtra(Intents.KEY_INFO_ID, key.Id)
                .PutExtra(Intents.KEY_INFO_TYPE, (int)key.Type);
            // The request is started on the fragment, and KEY_INFO_ACTIVITY is the code TabKeys
            // checks before reloading.
            fragment.StartActivityForResult(intent, RequestCodes.KEY_INFO_ACTIVITY);
        }

        private static int GetImageId(KeyType type, bool isActivated)
        {
            // Four results, from code versus any other type and activated versus blocked. For
            // example, a key that is not a code and is not activated gets the blocked key image.
            if (type == KeyType.Code)
            {
                return isActivated ? Resource.Drawable.ic_action_codeactivated_light : Resource.Drawable.ic_action_codeblocked_light;
            }

            return isActivated ? Resource.Drawable.ic_action_keyactivated_light : Resource.Drawable.ic_action_keyblocked_light;
        }

        private static int GetIconId(string eventType)
        {
            // The strings must match exactly; for example, "locked" in lower case falls to the
            // default logs icon.
            switch (eventType)
            {
                case "Locked":
                    return Resource.Drawable.ic_action_locked_light;
                case "Unlocked":
                    return Resource.Drawable.ic_action_unlocked_light;
                default:
                    return Resource.Drawable.ic_content_logs;
            }
        }
    }
}
