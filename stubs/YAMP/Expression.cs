// Stands in for the YAMP expression library's Expression, the base of the pieces an input is parsed into.
using System.Collections;
using System.Text.RegularExpressions;

namespace YAMP
{
    public abstract class Expression
    {
        protected Match mx;
        protected string _input;
        Regex pattern;

        protected Expression(string pattern)
        { this.pattern = new Regex("^(?:" + pattern + ")"); }

        /// <summary>
        /// Where the match this expression was created from starts, 0 without one.
        /// </summary>
        public int Offset
        { get { return mx == null ? 0 : mx.Index; } }

        public abstract Expression Create(Match match);
        /// <summary>
        /// Takes the text that the pattern matches at the start of the input and returns the rest.
        /// </summary>
        public virtual string Set(string input)
        {
            Match m = pattern.Match(input);
            _input = m.Value;
            return input.Substring(m.Length);
        }
        public virtual void RegisterToken()
        { }
        public abstract Value Interpret(Hashtable symbols);
    }
}
