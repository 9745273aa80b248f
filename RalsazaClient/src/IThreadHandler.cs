/*
 * Exposes a settable CurrentCulture as a CultureInfo.
 */
using System.Globalization;

namespace Ralsaza.Client
{
    public interface IThreadHandler
    {
        CultureInfo CurrentCulture { get; set; }
    }
}
