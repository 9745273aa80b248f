/*
 * Implements IHttpService by passing each request to an IRequestHandler and converting the
 * response text with a per-call function: identity for raw text, Json.Deserialize or
 * Json.DeserializeMany for typed reads. Every public method goes through MakeRequest, which wraps
 * GetResponse, so exceptions are caught and come back as the ErrorResponse side of Either. An HTTP
 * error response has its body parsed as a JSON ErrorResponse, with a status-based message when
 * that body is not JSON. A transport failure uses the handler's message for its
 * WebExceptionStatus.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;

namespace Ralsaza.Client.Services.Implementation
{
    public sealed class HttpServiceBase : IHttpService
    {
        /// <summary>
        /// Does the actual network call; this class only converts its string result, or its
        /// WebException, into Either.
        /// </summary>
        readonly IRequestHandler _requestHandler;

        public HttpServiceBase(IRequestHandler requestHandler)
        {
            _requestHandler = requestHandler;
        }

        /// <summary>
        /// The identity converter means the body is returned unparsed, so a response that is not
        /// JSON still succeeds.
        /// </summary>
        public Monad.Either<Model.ErrorResponse, string> GetContent(string url, string authorization)
        {
            return MakeRequest(HttpRequestType.Get, url, authorization, x => x);
        }

        public Monad.Either<Model.ErrorResponse, T> Get<T>(string url, string authorization)
        {
            // Json.Deserialize runs as the converter; if it throws JsonReaderException,
            // MakeRequest reports CommunicationError with ParseException.
            return MakeRequest(HttpRequestType.Get, url, authorization, Json.Deserialize<T>);
        }

        public Monad.Either<Model.ErrorResponse, IEnumerable<T>> GetMany<T>(string url, string authorization)
        {
            return MakeRequest(HttpRequestType.Get, url, authorization, Json.DeserializeMany<T>);
        }

        public Monad.Either<Model.ErrorResponse, string> Put<T>(string url, string authorization, T @object)
        {
            return MakeRequest(HttpRequestType.Put, url, authorization, x => x, @object);
        }

        public Monad.Either<Model.ErrorResponse, string> Delete<T>(string url, string authorization, T @object)
        {
            return MakeRequest(HttpRequestType.Delete, url, authorization, x => x, @object);
        }

        public Monad.Either<Model.ErrorResponse, string> Post<T>(string url, string authorization, T @object)
        {
            return MakeRequest(HttpRequestType.Post, url, authorization, x => x, @object);
        }

        /// <summary>
        /// Reads the whole stream with Definitions.Encoding; disposing the reader also closes the
        /// stream.
        /// </summary>
        static String GetContent(Stream stream)
        {
            using (var reader = new StreamReader(stream, Definitions.Encoding))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Picks a hint only when an error body is not JSON. For example, 403 and 404 both give
        /// CheckUrlAndTryAgain, and an unlisted status such as 502 gives ParseException.
        /// </summary>
        static String GetErrorMessage(HttpStatusCode status)
        {
            switch (status)
            {
                case HttpStatusCode.BadRequest:
                    return ErrorStrings.CheckRequestAndTryAgain;
                case HttpStatusCode.Forbidden:
                case HttpStatusCode.NotFound:
                    return ErrorStrings.CheckUrlAndTryAgain;
                case HttpStatusCode.RequestTimeout:
                case HttpStatusCode.Conflict:
                case HttpStatusCode.InternalServerError:
                    return ErrorStrings.WaitAndTryAgain;
                case HttpStatusCode.Unauthorized:
                    return ErrorStrings.CheckUsernameAndPasswordAndTryAgain;
                default:
                    return ErrorStrings.ParseException;
            }
        }

        /// <summary>
        /// The handler call and f run inside one try that catches only WebException, so anything f
        /// throws goes up to MakeRequest.
        /// </summary>
        Monad.Either<Model.ErrorResponse, TOutput> GetResponse<TInput, TOutput>(HttpRequestType type, string url, string authorization, Func<string, TOutput> f, TInput @object)
        {
            HttpWebResponse response;

            try
            {
                return new Monad.Either<Model.ErrorResponse, TOutput>(f(_requestHandler.GetResponse(type, url, authorization, @object)));
            }
            catch (WebException e)
            {
                // A WebException with an HTTP response means the server answered with an error
                // status, so that body and status are parsed into the ErrorResponse.
                response = e.Response as HttpWebResponse;

                if (response != null)
                {
                    return new Monad.Either<Model.ErrorResponse, TOutput>(ParseError(response.GetResponseStream(), response.StatusCode));
                }
                
                // With no response object, the failure happened in transport (for example a
                // timeout or a name resolution failure) and is described by the handler's message
                // for that status.
                if (e.Status != WebExceptionStatus.Success)
                {
                    return new Monad.Either<Model.ErrorResponse, TOutput>(new Model.ErrorResponse(ErrorStrings.CommunicationError, _requestHandler.GetErrorMessage(e.Status)));
                }

                // Status Success with no response falls back to an ErrorResponse built from the
                // exception itself.
                return new Monad.Either<Model.ErrorResponse, TOutput>(new Model.ErrorResponse(e));
            }
        }

        /// <summary>
        /// Overload for calls with no object, used by the GET methods; it passes null typed as
        /// Object.
        /// </summary>
        Monad.Either<Model.ErrorResponse, T> MakeRequest<T>(HttpRequestType type, string url, string authorization, Func<string, T> f)
        {
            return MakeRequest<Object, T>(type, url, authorization, f, null);
        }

        /// <summary>
        /// Second layer around GetResponse: a JsonReaderException becomes a fixed communication
        /// error, and any other exception becomes an ErrorResponse.
        /// </summary>
        Monad.Either<Model.ErrorResponse, TOutput> MakeRequest<TInput, TOutput>(HttpRequestType type, string url, string authorization, Func<string, TOutput> f, TInput @object)
        {
            try
            {
                return GetResponse(type, url, authorization, f, @object);
            }
            catch (JsonReaderException)
            {
                return new Monad.Either<Model.ErrorResponse, TOutput>(new Model.ErrorResponse(ErrorStrings.CommunicationError, ErrorStrings.ParseException));
            }
            catch (Exception e)
            {
                // Unwraps reflection wrappers so the reported error is the underlying exception.
                // For example, a TargetInvocationException around another one around an
                // IOException yields the IOException.
                while (e is TargetInvocationException)
                {
                    e = e.InnerException;
                }

                return new Monad.Either<Model.ErrorResponse, TOutput>(new Model.ErrorResponse(e));
            }
        }

        /// <summary>
        /// Expects the error body to be a JSON ErrorResponse; when it is not JSON, the HTTP status
        /// chooses the message through GetErrorMessage.
        /// </summary>
        Model.ErrorResponse ParseError(Stream responseStream, HttpStatusCode httpStatus)
        {
            try
            {
                return Json.Deserialize<Model.ErrorResponse>(GetContent(responseStream));
            }
            catch (JsonReaderException)
            {
                return new Model.ErrorResponse(ErrorStrings.CommunicationError, GetErrorMessage(httpStatus));
            }
            catch (Exception e)
            {
                // Any other failure while reading or parsing the body is reported as that
                // exception.
                return new Model.ErrorResponse(e);
            }
        }
    }
}
