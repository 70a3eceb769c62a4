/*
 * Builds cache key strings by joining one to ten string parts with ':' separators, so Get("user",
 * "42", "en") gives "user:42:en". The one-part overload returns its argument unchanged. Every
 * other overload rents a StringBuilder from a shared static pool, appends the parts, creates the
 * string and returns the builder in a finally block, so the builder goes back to the pool even if
 * appending throws. Parts are joined as given with no escaping, so ("a:b", "c") and ("a", "b:c")
 * both yield "a:b:c".
 */
using Microsoft.Extensions.ObjectPool;
using System.Runtime.CompilerServices;
using System.Text;

namespace Obdalor.Common
{
    public static class CacheKeyProvider
    {
        /// <summary>
        /// Supplies the pool below; it is created once and shared by every overload on every
        /// thread.
        /// </summary>
        private static readonly DefaultObjectPoolProvider objectPoolProvider = new DefaultObjectPoolProvider();

        /// <summary>
        /// New builders start with a capacity of 1000 characters. A maximum retained capacity of
        /// int.MaxValue means a builder that grew for a long key is still taken back, because the
        /// pool policy discards only builders over that limit and clears each one it keeps.
        /// </summary>
        private static readonly ObjectPool<StringBuilder> stringBuilderPool = objectPoolProvider.CreateStringBuilderPool(1000, int.MaxValue);

        /// <summary>
        /// With a single part no separator is needed, so the pool is skipped and the argument,
        /// including null, comes back as is.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string Get(string p1)
        {
            return p1;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string Get(string p1, string p2)
        {
            // The pool policy clears a builder when it is returned, so no text from an earlier key
            // is left in this one.
            var sb = stringBuilderPool.Get();
            try
            {
                // ToString copies the content before finally hands the builder back, so the
                // returned key does not change when the builder is reused.
                return sb.Append(p1).Append(':').Append(p2).ToString();
            }
            finally
            {
                stringBuilderPool.Return(sb);
            }
        }
        /// <summary>
        /// Three parts give two separators, so ("order", "17", "v2") gives "order:17:v2".
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string Get(string p1, string p2, string p3)
        {
            var sb = stringBuilderPool.Get();
            try
            {
                return sb.Append(p1)
                    .Append(':')
                    .Append(p2)
                    .Append(':')
                    .Append(p3)
                    .ToString();
            }
            finally
            {
                stringBuilderPool.Return(sb);
            }
        }
        /// <summary>
        /// A null part adds nothing, but the separators around it stay, so ("a", null, "c", "d")
        /// gives "a::c:d".
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string Get(string p1, string p2, string p3, string p4)
        {
            var sb = stringBuilderPool.Get();
            try
            {
                return sb.Append(p1)
                    .Append(':')
                    .Append(p2)
                    .Append(':')
                    .Append(p3)
                    .Append(':')
                    .Append(p4)
                    .ToString();
            }
            finally
            {
                stringBuilderPool.Return(sb);
            }
        }
        /// <summary>
        /// An empty string part behaves the same as null here: ("a", "", "c", "d", "e") gives
        /// "a::c:d:e".
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string Get(string p1, string p2, string p3, string p4, string p5)
        {
            var sb = stringBuilderPool.Get();
            try
            {
                return sb.Append(p1)
                    .Append(':')
                    .Append(p2)
                    .Append(':')
                    .Append(p3)
                    .Append(':')
                    .Append(p4)
                    .Append(':')
                    .Append(p5)
                    .ToString();
            }
            finally
            {
                stringBuilderPool.Return(sb);
            }
        }
        /// <summary>
        /// The parts keep their argument order, and the key length is the sum of the part lengths
        /// plus five separators.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string Get(string p1, string p2, string p3, string p4, string p5, string p6)
        {
            var sb = stringBuilderPool.Get();
            try
            {
                return sb.Append(p1)
                    .Append(':')
                    .Append(p2)
                    .Append(':')
                    .Append(p3)
                    .Append(':')
                    .Append(p4)
                    .Append(':')
                    .Append(p5)
                    .Append(':')
                    .Append(p6)
                    .ToString();
            }
            finally
            {
                stringBuilderPool.Return(sb);
            }
        }
        /// <summary>
        /// For seven parts, a key of up to 1000 characters fits a new builder without it having to
        /// grow.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string Get(string p1, string p2, string p3, string p4, string p5, string p6, string p7)
        {
            var sb = stringBuilderPool.Get();
            try
            {
                return sb.Append(p1)
                    .Append(':')
                    .Append(p2)
                    .Append(':')
                    .Append(p3)
                    .Append(':')
                    .Append(p4)
                    .Append(':')
                    .Append(p5)
                    .Append(':')
                    .Append(p6)
                    .Append(':')
                    .Append(p7)
                    .ToString();
            }
            finally
            {
                stringBuilderPool.Return(sb);
            }
        }
        /// <summary>
        /// For eight parts, swapping two arguments changes the key, because their order is kept as
        /// given.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string Get(string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8)
        {
            var sb = stringBuilderPool.Get();
            try
            {
                return sb.Append(p1)
                    .Append(':')
                    .Append(p2)
                    .Append(':')
                    .Append(p3)
                    .Append(':')
                    .Append(p4)
                    .Append(':')
                    .Append(p5)
                    .Append(':')
                    .Append(p6)
                    .Append(':')
                    .Append(p7)
                    .Append(':')
                    .Append(p8)
                    .ToString();
            }
            finally
            {
                stringBuilderPool.Return(sb);
            }
        }
        /// <summary>
        /// Each overload repeats the same append chain instead of looping, so a change to the
        /// separator must be made in every one of them.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string Get(string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8, string p9)
        {
            var sb = stringBuilderPool.Get();
            try
            {
                return sb.Append(p1)
                    .Append(':')
                    .Append(p2)
                    .Append(':')
                    .Append(p3)
                    .Append(':')
                    .Append(p4)
                    .Append(':')
                    .Append(p5)
                    .Append(':')
                    .Append(p6)
                    .Append(':')
                    .Append(p7)
                    .Append(':')
                    .Append(p8)
                    .Append(':')
                    .Append(p9)
                    .ToString();
            }
            finally
            {
                stringBuilderPool.Return(sb);
            }
        }

        /// <summary>
        /// This ten-part overload is the largest here and has nine separators, so the parts "0"
        /// through "9" give "0:1:2:3:4:5:6:7:8:9".
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string Get(string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8, string p9, string p10)
        {
            var sb = stringBuilderPool.Get();
            try
            {
                return sb.Append(p1)
                    .Append(':')
                    .Append(p2)
                    .Append(':')
                    .Append(p3)
                    .Append(':')
                    .Append(p4)
                    .Append(':')
                    .Append(p5)
                    .Append(':')
                    .Append(p6)
                    .Append(':')
                    .Append(p7)
                    .Append(':')
                    .Append(p8)
                    .Append(':')
                    .Append(p9)
                    .Append(':')
                    .Append(p10)
                    .ToString();
            }
            finally
            {
                stringBuilderPool.Return(sb);
            }
        }
    }
}
