/*
 * Base fragment for module tabs. It exposes the host activity's module, context and API through
 * casts. It runs a full Reload on the first view creation and a Reset on later ones.
 */
using Ralsaza.Client.Android.Activities.Base;
using Ralsaza.Client.Model;
using global::Android.OS;
using global::Android.Support.V4.App;
using global::Android.Views;

namespace Ralsaza.Client.Android.Tabs
{
    abstract class TabBase : Fragment
    {
        /// <summary>
        /// The flag belongs to the fragment instance, so when the same instance gets a new view it
        /// is Reset instead of loaded again.
        /// </summary>
        bool _isLoaded;

        protected Module Module
        {
            get { return ((ModuleActivity)Activity).Module; }
        }

        protected IContext Context
        {
            get { return ((BaseActivity)Activity).Context; }
        }

        protected RalsazaApi Api
        {
            get { return ((BaseActivity)Activity).Api; }
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            if (!_isLoaded)
            {
                Reload();
                _isLoaded = true;
            }
            else
            {
                Reset();
            }
        }

        protected abstract void Reload();

        protected abstract void Reset();
    }
}
