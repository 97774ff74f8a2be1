// Stands in for the YAMP expression library's StandardFunction, the base of its functions.
namespace YAMP
{
    public abstract class StandardFunction
    {
        /// <summary>
        /// The class name without "Function", in lower case: LinspaceFunction is "linspace".
        /// </summary>
        protected string name;

        protected StandardFunction()
        { name = GetType().Name.Replace("Function", string.Empty).ToLowerInvariant(); }

        public abstract Value Perform(Value argument);
    }
}
