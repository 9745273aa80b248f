using System.Text;

namespace Ralsaza.Client
{
    public static class Definitions
    {
        public static Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }

        public static byte[] ToByteArray(this string text)
        {
            return Encoding.GetBytes(text);
        }

        /// <summary>
        /// No bytes for null, the text itself for a string (sent as text/plain), JSON for anything else.
        /// </summary>
        public static byte[] ToByteArray(object @object)
        {
            return @object == null ? new byte[0] : (@object as string ?? Json.Serialize(@object)).ToByteArray();
        }
    }
}
