// Stand-in for the Android host (Xamarin.Android API), no pixels: builds views from Resources/layout/<name>.axml.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        private static Dictionary<string, Type> _views;

        internal LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        // With a root and attachToRoot the layout is added to root and root is returned; otherwise its top view.
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var name = Context.Resources.Name(resource);
            var top = XDocument.Load(Context.Resources.FindFile(name) ?? throw new Resources.NotFoundException(name)).Root;
            if (top.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                {
                    throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                }
                AddChildren(top, root);
                return root;
            }
            // With a root but attachToRoot false, the root's layout params are not applied to the
            // view, as Android does.
            var view = Create(top);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        private void AddChildren(XElement element, ViewGroup parent)
        {
            foreach (var e in element.Elements())
            {
                parent.AddView(Create(e));
            }
        }

        private View Create(XElement element)
        {
            var tag = element.Name.LocalName;
            var types = _views ?? (_views = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .Where(t => typeof(View).IsAssignableFrom(t) && !t.IsNested && t.FullName != null)
                .GroupBy(t => t.FullName.ToLowerInvariant()).ToDictionary(g => g.Key, g => g.First()));
            // Lookup ignores case and tries only android.widget, then Android.Views; Android's
            // inflater is case-sensitive and also tries android.webkit and android.app.
            var key = (tag.Contains('.') ? tag : "android.widget." + tag).ToLowerInvariant();
            if (!types.TryGetValue(key, out var type) && !types.TryGetValue("android.views." + tag.ToLowerInvariant(), out type))
            {
                throw new InvalidOperationException("Binary XML file: Error inflating class " + tag);
            }
            View view;
            try
            {
                view = (View)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { Context, new AttributeSet(element) }, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (view is ViewGroup group)
            {
                AddChildren(element, group);
            }
            return view;
        }
    }
}
