// Stand-in for the Android host (Xamarin.Android API), no pixels: animates a property through the target's exported get/set methods.
using System;
using System.Linq;
using System.Reflection;
using Java.Interop;

namespace Android.Animation
{
    public sealed class ObjectAnimator : ValueAnimator
    {
        private readonly Java.Lang.Object _target;
        private readonly string _property;
        private readonly Type _type;
        private MethodInfo _getter, _setter;
        private bool _resolved;

        private ObjectAnimator(Java.Lang.Object target, string propertyName, double[] values, Type type)
            : base(values, type == typeof(int))
        {
            _target = target;
            _property = char.ToUpperInvariant(propertyName[0]) + propertyName.Substring(1);
            _type = type;
        }

        public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values)
        {
            return new ObjectAnimator(target, propertyName, values.Select(v => (double)v).ToArray(), typeof(int));
        }

        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values)
        {
            return new ObjectAnimator(target, propertyName, values.Select(v => (double)v).ToArray(), typeof(float));
        }

        private protected override double ReadStartValue()
        {
            Resolve();
            return _getter == null ? 0 : Convert.ToDouble(_getter.Invoke(_target, null));
        }

        private protected override void SetAnimatedValue(object value)
        {
            Resolve();
            _setter?.Invoke(_target, new[] { value });
        }

        // Java sees only [Export]ed methods of a managed class; like Android, a missing one is logged and skipped.
        private void Resolve()
        {
            if (_resolved)
            {
                return;
            }
            _resolved = true;
            _getter = Find("get" + _property, 0);
            _setter = Find("set" + _property, 1);
            if (_setter == null)
            {
                Console.Error.WriteLine("E/PropertyValuesHolder: Method set" + _property + "() with type " + (_type == typeof(int) ? "int" : "float") + " not found on target class " + _target.GetType());
            }
        }

        private MethodInfo Find(string name, int parameters)
        {
            for (var type = _target.GetType(); type != null; type = type.BaseType)
            {
                foreach (var method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var export = method.GetCustomAttribute<ExportAttribute>();
                    var args = method.GetParameters();
                    if (export != null && (export.Name ?? method.Name) == name && args.Length == parameters
                        && (parameters == 0 ? method.ReturnType : args[0].ParameterType) == _type)
                    {
                        return method;
                    }
                }
            }
            return null;
        }
    }
}
