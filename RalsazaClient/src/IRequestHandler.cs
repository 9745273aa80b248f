/*
 * Sends a typed object with an authorization value and returns the response text, and maps a
 * WebExceptionStatus to a message.
 */
using System.Net;

namespace Ralsaza.Client
{
    public interface IRequestHandler
    {
        string GetResponse<T>(HttpRequestType type, string url, string authorization, T @object);
        string GetErrorMessage(WebExceptionStatus status);
    }
}
