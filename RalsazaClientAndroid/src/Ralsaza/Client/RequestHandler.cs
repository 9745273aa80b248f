/*
 * Sends one synchronous HTTP request and returns the response body as text, and maps web exception
 * statuses to user-facing messages. Each request carries an api-version header of 1, the thread's
 * current culture as Accept-Language, a 30-second timeout, and the authorization value when one is
 * given. Definitions.ToByteArray turns the payload into bytes, which are written as the body only
 * when non-empty. The response is decoded with Definitions.Encoding.
 */
namespace Ralsaza.Client
{
	using System;
	using System.IO;
	using System.Net;
	using System.Text;

	public sealed class RequestHandler : IRequestHandler
	{
		private readonly IThreadHandler _threadHandler;
        private const int API_VERSION = 1;

		public RequestHandler(IThreadHandler threadHandler)
		{
			_threadHandler = threadHandler;
		}

		private string Culture { get { return _threadHandler.CurrentCulture.Name; } }

		private int TimeoutInMilliseconds { get { return 30000; } }

		public string GetResponse<T>(HttpRequestType type, string url, string authorization, T @object)
		{
			var req = WebRequest.Create(url);
			// The enum member's name, upper-cased, becomes the method; a member named Post would
			// send "POST".
			req.Method = type.ToString().ToUpper();
			req.Timeout = this.TimeoutInMilliseconds;
			req.Headers["api-version"] = API_VERSION.ToString();
			req.Headers[HttpRequestHeader.AcceptLanguage] = this.Culture;
			// Requests without a body declare length 0; this is replaced below when there are
			// bytes to send.
			req.ContentLength = 0;

			if (!string.IsNullOrEmpty(authorization))
			{
				req.Headers[HttpRequestHeader.Authorization] = authorization;
			}

			var bytes = Definitions.ToByteArray(@object);

			if (bytes != null && bytes.Length > 0)
			{
				((HttpWebRequest)req).Accept = "application/json";
				// A string payload is sent as plain text and anything else as JSON. The JSON
				// Accept header is set only when a body is sent.
				req.ContentType = @object is string ? "text/plain" : "application/json";
				req.ContentLength = bytes.Length;

				using (var stream = req.GetRequestStream())
				{
					stream.Write(bytes, 0, bytes.Length);
					stream.Close();
				}
			}

			// GetResponse throws WebException on network failures and on error statuses. Its
			// Status can be mapped with GetErrorMessage.
			using (var stream = req.GetResponse().GetResponseStream())
			{
				return GetContent(stream);
			}
		}

		public string GetErrorMessage(WebExceptionStatus status)
		{
			switch (status)
			{
				// Connect, send and timeout failures share the no-contact message, trust failures
				// have their own, and every other status gets the unknown-error text.
				case WebExceptionStatus.ConnectFailure:
				case WebExceptionStatus.SendFailure:
				case WebExceptionStatus.Timeout:
					return ErrorStrings.NoContactWithServer;
				case WebExceptionStatus.TrustFailure:
					return ErrorStrings.TrustFailure;
				default:
					return ErrorStrings.UnknownCommunicationError;
			}
		}

		private static string GetContent(Stream stream)
		{
			using (var reader = new StreamReader(stream, Definitions.Encoding))
			{
				return reader.ReadToEnd();
			}
		}
	}
}
