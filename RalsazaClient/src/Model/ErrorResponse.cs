/*
 * Error title and detail shown to the user, plus a numeric code that stays 0 unless set.
 */
using System;

namespace Ralsaza.Client.Model
{
    public sealed class ErrorResponse
    {
        public ErrorResponse()
        {
        }

        public ErrorResponse(string errorMessage, string detailedMessage)
        {
            ErrorMessage = errorMessage;
            DetailedMessage = detailedMessage;
        }

        /// <summary>
        /// Errors built from an exception get the communication-error title, with the exception
        /// message as detail.
        /// </summary>
        public ErrorResponse(Exception e)
            : this(ErrorStrings.CommunicationError, e.Message)
        {
        }

        public string ErrorMessage { get; set; }

        public string DetailedMessage { get; set; }

        public int ErrorCode { get; set; }
    }
}
