/*
 * Defines the evaluator's error types. Each derives from System.Exception and builds its whole
 * message from its constructor arguments by string concatenation, with overloads adding position
 * or context where the caller has them.
 */
using System;

namespace YAMP
{
    /// <summary>
    /// Inside namespace YAMP an unqualified ArgumentException resolves to this class, not to
    /// System.ArgumentException, as in the function code's throw new ArgumentException(name).
    /// </summary>
    public class ArgumentException : Exception
    {
        public ArgumentException(string function) : 
			base("The argument provided for " + function + " is not valid.")
        { }
    }
    public class ArgumentsException : Exception
    {
        /// <summary>
        /// Example: ("linspace", 2) gives "No overload for linspace takes 2 arguments."
        /// </summary>
        public ArgumentsException(string function, int number) :
            base("No overload for " + function + " takes " + number + " arguments.")
        { }
    }
    public class AssignmentException : Exception
    {
        public AssignmentException(string exception) : 
			base("Error in assignment: " + exception + ".")
        { }
    }
    public class BracketException : Exception
    {
        public BracketException()
            : base("Error parsing the end of the bracket.")
        { }
        public BracketException(int start)
            : base("Error parsing the end of the bracket starting at index " + start + ".")
        { }
        public BracketException(string bracket, string near)
            : base("Error parsing the end of the bracket " + bracket + " near " + near + ".")
        { }
        /// <summary>
        /// The overloads differ only in which of the start index, the bracket text and the nearby
        /// input they include; this one includes all three.
        /// </summary>
        public BracketException(int start, string bracket, string near)
            : base("Error parsing the end of the bracket " + bracket + " near " + near + " starting at index " + start + ".")
        { }
    }
    public class DimensionException : Exception
    {
        public DimensionException()
            : base("Cannot perform this operation on two objects with different dimensions.")
        { }
        /// <summary>
        /// Example: (2, 3) gives "The operation cannot be performed on two objects with dimensions
        /// 2 and 3."
        /// </summary>
        public DimensionException(int dimA, int dimB) :
            base("The operation cannot be performed on two objects with dimensions " + dimA + " and " + dimB + ".")
        { }
    }
    public class ExpressionNotFoundException : Exception
    {
        public ExpressionNotFoundException(string input) : 
			base("No valid expression has been found in the beginning of " + input + ".")
        { }
    }
    public class FunctionNotFoundException : Exception
    {
        public FunctionNotFoundException()
            : base("The requested function could not been found.")
        { }
        public FunctionNotFoundException(string name) :
            base("The function " + name + " could not been found.")
        { }
    }
    public class MatrixFormatException : Exception
    {
        /// <summary>
        /// expected completes the sentence, e.g. "square" gives "The matrix has to be square."
        /// </summary>
        public MatrixFormatException(string expected) : 
			base("The matrix has to be " + expected + ".")
        { }
    }
    public class OperationNotSupportedException : Exception
    {
        public OperationNotSupportedException()
            : base("The operation is not supported.")
        { }
        public OperationNotSupportedException(string op)
            : base("The operation " + op + " is not supported.")
        { }
        /// <summary>
        /// ToString is called on reason, so a null reason throws NullReferenceException while this
        /// exception is being built.
        /// </summary>
        public OperationNotSupportedException(string op, Value reason)
            : base("The operation " + op + " is not supported with " + reason.ToString() + ".")
        { }
    }
    public class ParseException : Exception
    {
        public ParseException() : 
			base("Error while parsing the expression tree.")
        { }
        /// <summary>
        /// index is a character offset in the input and near is the text found there;
        /// SpecialExpression passes its Offset and its own text.
        /// </summary>
        public ParseException(int index, string near)
            : base("Error while parsing the expression tree at index " + index + " (near " + near + ").")
        { }
        public ParseException(string near) : 
			base("Error while parsing the expression tree near " + near + ".")
        { }

    }
    public class RangeException : Exception
    {
        public RangeException(string error) : 
			base("Error in range expression: " + error + ".")
        { }
    }
    public class SymbolException : Exception
    {
        public SymbolException()
            : base("The symbol could not been resolved.")
        { }
        public SymbolException(string symbol) :
			base("The symbol " + symbol + " could not been resolved.")
        { }
    }
    public class TypeNotEqualException : Exception
    {
        /// <summary>
        /// Reports the runtime class names of both values, such as ScalarValue and StringValue, not
        /// their contents.
        /// </summary>
        public TypeNotEqualException(Value left, Value right)
            : base("The types must be equal - received: " + left.GetType().Name + ", " + right.GetType().Name + ".")
        { }
    }
}
