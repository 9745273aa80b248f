/*
 * A mutable pair of a name and a number, both stored as strings.
 */
namespace Ralsaza.Client.ApiV1.Model.Passage
{
    public sealed class JourNumber
    {
        public string Name { get; set; }
        public string Number { get; set; }
    }
}
