/*
 * Immutable message for the user with a type, a title and a body; the account service returns one
 * after a change.
 */
namespace Ralsaza.Client
{
    public sealed class Message
    {
        public Message(MessageType type, string title, string body)
        {
            Type = type;
            Title = title;
            Body = body;
        }

        public MessageType Type { get; private set; }

        public string Title { get; private set; }

        public string Body { get; private set; }
    }
}
