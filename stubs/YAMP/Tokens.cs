// Stands in for the YAMP expression library's Tokens: the number format and the variables.
using System.Collections;
using System.Globalization;

namespace YAMP
{
    public class Tokens
    {
        public static Tokens Instance { get; } = new Tokens();

        Tokens()
        { }

        /// <summary>
        /// Numbers are read and written with "." as the decimal point.
        /// </summary>
        public static NumberFormatInfo NumberFormat
        { get { return CultureInfo.InvariantCulture.NumberFormat; } }

        /// <summary>
        /// Variable values by name.
        /// </summary>
        public Hashtable Variables { get; } = new Hashtable();

        /// <summary>
        /// Null when the variable is not set.
        /// </summary>
        public Value GetVariable(string name)
        { return Variables[name] as Value; }
    }
}
