/*
 * Exposes fixed numeric error codes; password cancellation is code 1.
 */
namespace Ralsaza.Client {

    public static class ErrorCodes {

        public static int PasswordCancellation {
            get { return 1; }
        }
    }
}
