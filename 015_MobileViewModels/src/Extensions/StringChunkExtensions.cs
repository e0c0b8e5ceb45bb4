using System.Collections.Generic;

namespace Mobile.ViewModels.Extensions
{
    public static class StringChunkExtensions
    {
        /// <summary>
        /// Splits the text into pieces of at most maxLength characters, cutting after the last
        /// preferred separator inside a piece when there is one (the separator stays at the end of its
        /// piece), else at maxLength. A null or empty text gives no pieces.
        /// </summary>
        public static IEnumerable<string> ChunksUpTo(this string text, int maxLength, char preferredSeparator)
        {
            if (string.IsNullOrEmpty(text))
            {
                yield break;
            }

            var start = 0;
            while (text.Length - start > maxLength)
            {
                var separatorIndex = text.LastIndexOf(preferredSeparator, start + maxLength - 1, maxLength);
                var length = separatorIndex >= start ? separatorIndex - start + 1 : maxLength;
                yield return text.Substring(start, length);
                start += length;
            }

            yield return text.Substring(start);
        }
    }
}
