/*
 * Defines expression kinds that each give the base class a regular expression, build a fresh
 * instance in Create and turn their text into a Value in Interpret. EmptyExpression has an empty
 * pattern and yields an empty argument list. NumberExpression reads real or imaginary scalars, and
 * SpecialExpression handles the colon and dollar tokens. StringExpression reads a quoted string by
 * scanning the input itself in Set.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
namespace YAMP
{
    class EmptyExpression : Expression
    {
        public EmptyExpression()
            : base(String.Empty)
        { }

        public override Expression Create(Match match)
        { return new EmptyExpression(); }
        /// <summary>
        /// Returns the input unchanged, so an empty expression consumes no characters.
        /// </summary>
        public override string Set(string input)
        { return input; }
        public override void RegisterToken()
        { }
        public override Value Interpret(Hashtable symbols)
        { return new ArgumentsValue(); }


    }
    class NumberExpression : Expression
    {
        private const System.Globalization.NumberStyles style = System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowLeadingSign;

        public NumberExpression() : base(@"[-+]?[0-9]*\.?[0-9]+([eE][-+]?[0-9]+)?i?")
        { }
        public NumberExpression(Match match)
            : this()
        {
            mx = match;
        }

        public override Expression Create(Match match)
        { return new NumberExpression(match); }
        public override Value Interpret(Hashtable symbols)
        {
            double real = 0.0;
            double imag = 0.0;

            // A trailing i makes the number imaginary: "2.5i" gives imaginary 2.5 and real 0,
            // while "1e3" gives real 1000.
            if (_input[_input.Length - 1] == 'i')
                imag = double.Parse(_input.Remove(_input.Length - 1), style, Tokens.NumberFormat);
            else
                real = double.Parse(_input, style, Tokens.NumberFormat);

            return new ScalarValue(real, imag);
        }
    }
    public class SpecialExpression : Expression
    {
        public SpecialExpression()
            : base(@"((\$)|(:))")
        { }
        public SpecialExpression(Match match)
            : this()
        {
            mx = match;
        }

        public string SpecialName
        { get { return _input; } }

        public override Expression Create(Match match)
        { return new SpecialExpression(match); }
        public override Value Interpret(Hashtable symbols)
        {
            // A bare colon becomes the default RangeValue. The dollar sign is looked up as a
            // variable, and if none is set, a ParseException reports the offset.
            if (SpecialName.Equals(":"))
                return new RangeValue();

            Value value = Tokens.Instance.GetVariable(SpecialName);

            if (value != null)
                return value;

            throw new ParseException(Offset, SpecialName);
        }
    }
    public class StringExpression : Expression
    {
        public StringExpression() : base("\\\"")
        { }

        public override Expression Create(Match match)
        { return new StringExpression(); }
        public override Value Interpret(Hashtable symbols)
        { return new StringValue(_input); }
        public override string Set(string input)
        {
            bool state = false;

            System.Text.StringBuilder domain = new System.Text.StringBuilder();
            // Scanning starts at 1 to skip the opening quote. A backslash is dropped and the
            // character after it is kept literally. The first unescaped quote ends the string, and
            // the text after it is returned; for the input "a\"b" + 1 the stored text is a"b and
            // the remainder is a space followed by + 1.
            for (int i = 1; i < input.Length; i++)
            {
                if (!state && input[i] == '\\')
                    state = true;
                else if (!state && input[i] == '"')
                {
                    _input = domain.ToString();
                    return (input.Length > i + 1) ? input.Substring(i + 1) : string.Empty;
                }
                else
                {
                    domain.Append(input[i]);
                    state = false;
                }
            }
            // Reaching the end without an unescaped closing quote throws a BracketException naming
            // the quote and the input.
            throw new BracketException(Offset, "\"", input);
        }
    }
}
