using System.Globalization;

namespace zillionaire.uicommon
{
    /// <summary>
    /// Number formats of the game's labels.
    /// </summary>
    public class UIZillionaireCommon
    {
        /// <summary>
        /// The number with thousands separators, for example 1234567 gives "1,234,567".
        /// </summary>
        public static string GetFormatNumber(int number)
        {
            return number.ToString("N0", CultureInfo.InvariantCulture);
        }
    }
}
