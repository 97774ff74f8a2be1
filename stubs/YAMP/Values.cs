// Stands in for the YAMP expression library's values: Value, ScalarValue, StringValue, MatrixValue, RangeValue, ArgumentsValue.
namespace YAMP
{
    /// <summary>
    /// The base of every value. Empty is the value before anything is evaluated.
    /// </summary>
    public class Value
    {
        public static readonly Value Empty = new Value();
    }

    /// <summary>
    /// A complex number; only its real part is read.
    /// </summary>
    public class ScalarValue : Value
    {
        double real;

        public ScalarValue(double real, double imag)
        {
            this.real = real;
        }
        public double Value { get { return real; } }
        /// <summary>
        /// The real part cut toward zero.
        /// </summary>
        public int IntValue { get { return (int)real; } }
    }

    public class StringValue : Value
    {
        string value;

        public StringValue(string value)
        { this.value = value; }
    }

    /// <summary>
    /// A matrix of reals. DimensionX counts the columns, DimensionY the rows.
    /// </summary>
    public class MatrixValue : Value
    {
        double[] values;

        MatrixValue(int dimension)
        {
            DimensionX = DimensionY = dimension;
            values = new double[dimension * dimension];
        }
        public int DimensionX { get; private set; }
        public int DimensionY { get; private set; }
        /// <summary>
        /// The index counts from 1, column by column.
        /// </summary>
        public Value this[int index]
        { get { return new ScalarValue(values[index - 1], 0); } }
        /// <summary>
        /// The identity matrix of that size.
        /// </summary>
        public static MatrixValue One(int dimension)
        {
            MatrixValue m = new MatrixValue(dimension);
            for (int i = 0; i < dimension; i++)
                m.values[i * dimension + i] = 1;
            return m;
        }
    }

    public class RangeValue : Value
    {
        double start;
        double end;
        double step;

        /// <summary>
        /// ":" alone: from 1 on, step 1, with no end.
        /// </summary>
        public RangeValue() : this(1, double.PositiveInfinity, 1)
        { }
        public RangeValue(double start, double end, double step)
        {
            this.start = start;
            this.end = end;
            this.step = step;
        }
    }

    /// <summary>
    /// The arguments of a function call, in order.
    /// </summary>
    public class ArgumentsValue : Value
    {
        public ArgumentsValue(params Value[] values)
        { Values = values; }
        public Value[] Values { get; private set; }
    }
}
