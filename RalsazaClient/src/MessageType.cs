/*
 * Byte-backed kinds of Message: Error, Info, Warning and Failure.
 */
namespace Ralsaza.Client
{
    public enum MessageType : byte
    {
        Error,
        Info,
        Warning,
        Failure
    }
}
