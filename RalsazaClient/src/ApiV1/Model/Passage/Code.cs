/*
 * Holds one mutable string value; DoormanKey carries it as its Code.
 */
namespace Ralsaza.Client.ApiV1.Model.Passage
{
    public sealed class Code
    {
        public string Value { get; set; }
    }
}
