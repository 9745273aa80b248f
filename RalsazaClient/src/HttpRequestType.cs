/*
 * Lists the four HTTP methods a request handler can be asked to use.
 */
namespace Ralsaza.Client
{
    public enum HttpRequestType
    {
        Get,
        Put,
        Post,
        Delete
    }
}
