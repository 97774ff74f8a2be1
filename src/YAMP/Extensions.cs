/*
 * StringBuilder helpers that copy a range of characters and find a character, working only through
 * the indexer.
 */
using System.Text;

namespace YAMP
{
    static class Extensions
    {// For .Net up to 2.0

        public static string Substring(this StringBuilder sb, int startIndex, int length)
        {
            char[] data = new char[length];

            for (int i = 0; i < length; i++)
                data[i] = sb[i + startIndex];

            return new string(data);
        }

        /// <summary>
        /// Returns the first position of the character, or -1 when it is absent; e.g. 'b' in "abc"
        /// gives 1.
        /// </summary>
        public static int IndexOf(this StringBuilder sb, char character)
        {
            for (int i = 0; i < sb.Length; i++)
                if (sb[i] == character)
                    return i;

            return -1;
        }
    }
}
