/*
 * Synchronous HTTP calls, each yielding either an ErrorResponse or a result. Get and GetMany yield
 * one T or a sequence of T. Put, Delete and Post take an object and yield a string.
 */
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;
using System.Collections.Generic;

namespace Ralsaza.Client.Services
{
    public interface IHttpService
    {
        Either<ErrorResponse, T> Get<T>(string url, string authorization);
        Either<ErrorResponse, IEnumerable<T>> GetMany<T>(string url, string authorization);
        Either<ErrorResponse, string> Put<T>(string url, string authorization, T @object);
        Either<ErrorResponse, string> Delete<T>(string url, string authorization, T @object);
        Either<ErrorResponse, string> Post<T>(string url, string authorization, T @object);
    }
}
