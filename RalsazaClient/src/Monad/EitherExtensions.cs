using System;
using System.Collections.Generic;
using System.Linq;
using Ralsaza.Client.Model;

namespace Ralsaza.Client.Monad
{
    public static class EitherExtensions
    {
        public static Either<ErrorResponse, T> ToEither<T>(this T value)
        {
            return new Either<ErrorResponse, T>(value);
        }

        public static Either<TLeft, TResult> Select<TLeft, TRight, TResult>(this Either<TLeft, TRight> either, Func<TRight, TResult> f)
        {
            return either.HasValue ? new Either<TLeft, TResult>(f(either.Right)) : new Either<TLeft, TResult>(either.Left);
        }

        /// <summary>
        /// Chains f after the either; the first error stops the chain and is returned.
        /// </summary>
        public static Either<TLeft, TResult> SelectMany<TLeft, TRight, TNext, TResult>(this Either<TLeft, TRight> either, Func<TRight, Either<TLeft, TNext>> f, Func<TRight, TNext, TResult> select)
        {
            if (!either.HasValue)
            {
                return new Either<TLeft, TResult>(either.Left);
            }

            var next = f(either.Right);
            return next.HasValue ? new Either<TLeft, TResult>(select(either.Right, next.Right)) : new Either<TLeft, TResult>(next.Left);
        }

        /// <summary>
        /// Applies f to every item, once, and keeps each item's own result, errors included.
        /// </summary>
        public static Either<TLeft, IEnumerable<Either<TLeft, TRight>>> SelectMany<T, TLeft, TRight>(this IEnumerable<T> source, Func<T, Either<TLeft, TRight>> f)
        {
            return new Either<TLeft, IEnumerable<Either<TLeft, TRight>>>(source.Select(f).ToList());
        }
    }
}
