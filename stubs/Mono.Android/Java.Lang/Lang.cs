// Stand-in for the Android host (Xamarin.Android API), no pixels: the Java base types the app meets.
namespace Java.Lang
{
    public class Object
    {
    }

    public interface ICharSequence
    {
    }

    public sealed class String : Object, ICharSequence
    {
        private readonly string _value;

        public String(string value)
        {
            _value = value;
        }

        public override string ToString()
        {
            return _value;
        }
    }

    public sealed class Integer : Object
    {
        private readonly int _value;

        public Integer(int value)
        {
            _value = value;
        }

        public static explicit operator int(Integer value)
        {
            return value._value;
        }
    }

    public sealed class Boolean : Object
    {
        /// <summary>
        /// The value is dropped here; Java's Boolean keeps it for BooleanValue().
        /// </summary>
        public Boolean(bool value)
        {
        }
    }

    public class RuntimeException : System.Exception
    {
        public RuntimeException(string message) : base(message)
        {
        }
    }
}
