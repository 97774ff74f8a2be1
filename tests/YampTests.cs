/*
 * Tests pieces of the YAMP parser on their own. Covered are Context input handling and single
 * expressions, whose Set returns the unconsumed input and whose Interpret gives a value. Standard
 * functions are also called directly with an argument value. Tokens.Instance.Variables is shared
 * static state, so tests that depend on it clear or set it first.
 */
using System.Text.RegularExpressions;
using Xunit;
using YAMP;

public class YampTests
{
    // Most expressions and the functions are internal: made by name.
    static T New<T>(string type) { return (T)System.Activator.CreateInstance(typeof(Context).Assembly.GetType("YAMP." + type)); }
    /// <summary>
    /// Function classes are looked up by name plus the Function suffix, so Clear resolves to
    /// YAMP.ClearFunction.
    /// </summary>
    static Value Call(string function, Value argument) { return New<StandardFunction>(function + "Function").Perform(argument); }
    static ScalarValue S(double v) { return new ScalarValue(v, 0); }

    [Theory]
    [InlineData(null, "0", false)]
    [InlineData("   ", "0", false)]
    [InlineData("a;;", "a;", true)]
    public void Context_normalises_the_input(string input, string expected, bool muted)
    {
        // Null and blank input both become 0; a trailing run of semicolons collapses to one and
        // mutes the output.
        Context c = new Context(input);
        Assert.Equal(expected, c.Input);
        Assert.Equal(muted, c.IsMuted);
        Assert.Same(Value.Empty, c.Output);
    }

    [Theory]
    [InlineData("-2.5e1x", -25, "x")]
    [InlineData("4i+1", 0, "+1")]
    public void NumberExpression_takes_a_real_or_imaginary_number(string input, double real, string rest)
    {
        Expression e = New<Expression>("NumberExpression");
        // Set returns what follows the number: -2.5e1 is read as -25 before x, and 4i stops before
        // +1 with a real part of 0.
        Assert.Equal(rest, e.Set(input));
        Assert.Equal(real, ((ScalarValue)e.Interpret(null)).Value);
    }

    [Fact]
    public void StringExpression_takes_the_text_to_the_closing_quote()
    {
        StringExpression e = new StringExpression();
        // The escaped quote stays inside the string, and the text after the closing quote is
        // returned.
        Assert.Equal(" rest", e.Set("\"a\\\"b\" rest"));
    }

    [Fact]
    public void StringExpression_without_closing_quote_throws_at_its_offset()
    {
        BracketException ex = Assert.Throws<BracketException>(() => new StringExpression().Set("\"abc"));
        // The message gives the offset of the opening quote.
        Assert.Contains("starting at index 0", ex.Message);
    }

    [Fact]
    public void SpecialExpression_gives_a_range_or_the_variable()
    {
        SpecialExpression e = new SpecialExpression();
        e.Set(":");
        Assert.IsType<RangeValue>(e.Interpret(null));
        Value v = S(7);
        // $ reads this variable, and Interpret returns the stored instance itself.
        Tokens.Instance.Variables["$"] = v;
        e.Set("$");
        Assert.Same(v, e.Interpret(null));
    }

    [Fact]
    public void SpecialExpression_unset_variable_throws_at_its_offset()
    {
        Tokens.Instance.Variables.Clear();
        // The regex match supplies the offset, which is 2 for $ in 1+$, and the error message
        // reports it.
        SpecialExpression e = new SpecialExpression(Regex.Match("1+$", @"\$"));
        e.Set("$");
        Assert.Equal("Error while parsing the expression tree at index 2 (near $).",
            Assert.Throws<ParseException>(() => e.Interpret(null)).Message);
    }

    [Fact]
    public void EmptyExpression_takes_nothing_and_gives_no_arguments()
    {
        Expression e = New<Expression>("EmptyExpression");
        // Nothing is consumed, so Set returns the whole input.
        Assert.Equal("abc", e.Set("abc"));
        Assert.Empty(Assert.IsType<ArgumentsValue>(e.Interpret(null)).Values);
    }

    [Fact]
    public void Clear_empties_the_variables_and_says_how_many()
    {
        Tokens.Instance.Variables.Clear();
        Tokens.Instance.Variables["a"] = S(1);
        Tokens.Instance.Variables["b"] = S(2);
        // Clear returns a text value and leaves no variables.
        Assert.IsType<StringValue>(Call("Clear", new ArgumentsValue()));
        Assert.Empty(Tokens.Instance.Variables);
    }

    [Fact]
    public void Linspace_gives_a_range_and_its_own_exception_passes_through_for_fewer_than_two_points()
    {
        Assert.IsType<RangeValue>(Call("Linspace", new ArgumentsValue(S(0), S(1), S(5))));
        // With one point, the function's own YAMP.ArgumentException reaches the caller unwrapped.
        Assert.Throws<YAMP.ArgumentException>(() => Call("Linspace", new ArgumentsValue(S(0), S(1), S(1))));
    }

    [Fact]
    public void A_count_with_no_overload_throws_ArgumentsException()
    {
        // The message names the function in lower case and gives the argument count that was
        // passed.
        Assert.Equal("No overload for clear takes 1 arguments.",
            Assert.Throws<ArgumentsException>(() => Call("Clear", new StringValue("x"))).Message);
    }

    [Fact]
    public void A_matrix_of_several_rows_or_another_value_throws_ArgumentException()
    {
        // A 2-by-2 matrix and a range give YAMP.ArgumentException, while a string gives
        // System.ArgumentException.
        Assert.Throws<YAMP.ArgumentException>(() => Call("Eye", MatrixValue.One(2)));
        Assert.Throws<YAMP.ArgumentException>(() => Call("Eye", new RangeValue()));
        Assert.Throws<System.ArgumentException>(() => Call("Eye", new StringValue("x")));
    }
}
