/*
 * Describes one function of a Module through type, access and URL strings.
 */
namespace Ralsaza.Client.Model
{
    public sealed class Function
    {
        public string Type { get; set; }

        public string Access { get; set; }

        public string Url { get; set; }
    }
}
