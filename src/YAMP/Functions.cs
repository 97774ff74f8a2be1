/*
 * Lets a function class expose several public methods all named Function and picks one by argument
 * count at run time. The constructor indexes those methods by parameter count; Perform flattens
 * the incoming Value into an argument array, and Execute invokes through reflection the method
 * whose count matches. ClearFunction, EyeFunction and LinspaceFunction are built this way.
 */
using System;
using System.Reflection;
using System.Collections;
namespace YAMP
{
    abstract class ArgumentFunction : StandardFunction
    {
        protected Value[] arguments;
        Hashtable functions;

        public ArgumentFunction()
        {
            functions = new Hashtable();
            MethodInfo[] methods = this.GetType().GetMethods();

            foreach (MethodInfo method in methods)
                if (method.Name.Equals("Function"))
                {
                    int numberOfArguments = method.GetParameters().Length;
                    // Hashtable.Add throws on a repeated key, so one class cannot have two
                    // Function overloads with the same parameter count.
                    functions.Add(numberOfArguments, method);
                }
        }

        public override Value Perform(Value argument)
        {
            if (argument is ScalarValue)
                arguments = new Value[] { argument };
            else if (argument is StringValue)
                arguments = new Value[] { argument };
            else if (argument is MatrixValue)
            {
                MatrixValue matrix = argument as MatrixValue;

                // Only a single-row matrix is accepted. Its elements become the arguments, read
                // with one-based indexes, so [1, 2, 3] selects the three-parameter overload.
                if (matrix.DimensionY > 1)
                    throw new ArgumentException(name);

                this.arguments = new Value[matrix.DimensionX];
                for (int i = 0; i < arguments.Length; i++)
                    arguments[i] = matrix[i + 1];
            }
            else if (argument is ArgumentsValue)
                this.arguments = (argument as ArgumentsValue).Values;
            else
                throw new ArgumentException(name);

            return Execute();
        }
        Value Execute()
        {
            if (functions.ContainsKey(arguments.Length))
            {
                MethodInfo method = functions[arguments.Length] as MethodInfo;

                try
                {
                    return method.Invoke(this, arguments) as Value;
                }
                catch (TargetInvocationException ex)
                {
                    // Rethrows the exception raised inside the Function method itself instead of
                    // the reflection wrapper, so callers see, e.g., YAMP.ArgumentException.
                    throw ex.InnerException;
                }
            }
            else
                throw new ArgumentsException(name, arguments.Length);
        }
    }
    class ClearFunction : ArgumentFunction
    {
        public ClearFunction() : base() { }
        public Value Function()
        {
            int count = Tokens.Instance.Variables.Count;
            Tokens.Instance.Variables.Clear();
            return new StringValue(count + " objects cleared.");
        }
    }
    class EyeFunction : ArgumentFunction
    {
        public EyeFunction() : base() { }
        public Value Function()
        {
            return MatrixValue.One(1);
        }
        public Value Function(ScalarValue dim)
        {
            // The cast truncates toward zero, e.g. 3.7 passes 3 to MatrixValue.One.
            int size = (int)dim.Value;
            return MatrixValue.One(size);
        }
    }
    class LinspaceFunction : ArgumentFunction
    {
        public LinspaceFunction() : base() { }
        public Value Function(ScalarValue _from, ScalarValue _to, ScalarValue _count)
        {
            int count = _count.IntValue;

            if (count < 2)
                throw new ArgumentException("linspace");

            // count must be at least 2 because the span is split into count - 1 steps; e.g. from 0
            // to 1 with count 5 gives step 0.25 and RangeValue(0, 1, 0.25).
            double step = (_to.Value - _from.Value) / (count - 1);
            return new RangeValue(_from.Value, _to.Value, step);
        }
    }
}
