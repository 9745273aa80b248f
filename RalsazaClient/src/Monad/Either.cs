namespace Ralsaza.Client.Monad
{
    /// <summary>
    /// Holds either an error (Left) or a result (Right). A null Left counts as success, so
    /// new Either&lt;ErrorResponse, object&gt;(null) is a passed check with no result.
    /// </summary>
    public sealed class Either<TLeft, TRight>
    {
        private readonly TLeft _left;
        private readonly TRight _right;

        public Either(TLeft left)
        {
            _left = left;
        }

        public Either(TRight right)
        {
            _right = right;
        }

        public bool HasValue
        {
            get { return _left == null; }
        }

        public TLeft Left
        {
            get { return _left; }
        }

        public TRight Right
        {
            get { return _right; }
        }
    }
}
