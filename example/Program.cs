// Plays the host's part: registers the library at start, then evaluates one report expression
// over the record's fields, given as NAME=VALUE arguments before it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Sage.Expressions;
using Sage.Expressions.Line50;

/// <summary>
/// Invariant culture keeps '.' as the decimal separator on any machine, both when parsing numbers
/// and when printing the result.
/// </summary>
class Program
{
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
    static List<Type> libraries;
    static IExpressionEnvironment environment;
    static string text;
    static int position;

    static int Main(string[] args)
    {
        try
        {
            IExpressionRegistration registration = new Registration();
            registration.Register();
            // Entries whose file is missing give a null Type and are dropped; Distinct stops an
            // assembly listed twice from giving its types twice.
            libraries = ExpressionLibraryRegistry.Current.Registered
                .Select(r => r.Type)
                .Where(t => t != null)
                .SelectMany(t => t.Assembly.GetExportedTypes())
                .Where(t => t.IsDefined(typeof(FunctionLibraryAttribute), false))
                .Distinct().ToList();

            var fields = new Dictionary<string, object>();
            // Every argument but the last is a field; with no arguments at all, args.Last() throws
            // and the exit code is 1.
            foreach (string field in args.Take(args.Length - 1))
            {
                // Splitting into at most two parts means "NOTE=a=b" stores "a=b"; values that
                // parse as numbers, such as "RATE=1.5", are stored as the double 1.5.
                string[] pair = field.Split('=', 2);
                fields[pair[0]] = double.TryParse(pair[1], NumberStyles.Float, Invariant, out double number) ? number : pair[1];
            }
            environment = new ExpressionEnvironment(fields);

            text = args.Last();
            position = 0;
            // The expression must be one call, and text left after its closing parenthesis is
            // rejected.
            object result = ParseCall();
            if (position < text.Length)
                throw new FormatException("Unexpected text after the expression: " + text.Substring(position));
            Console.WriteLine(Convert.ToString(result, Invariant));
            return 0;
        }
        catch (Exception e)
        {
            // Invoke wraps a function's exception in TargetInvocationException, so the inner
            // message is the one shown.
            Console.Error.WriteLine((e as TargetInvocationException)?.InnerException?.Message ?? e.Message);
            return 1;
        }
    }

    // A call: Name(argument, ...). Literal arguments stay text until the parameter's type is known.
    static object ParseCall()
    {
        string name = ReadWhile(c => char.IsLetterOrDigit(c) || c == '_');
        Expect('(');
        var arguments = new List<object>();
        // At the end of the text Peek returns '\0', so an unclosed call fails in Expect(',')
        // instead of looping.
        while (Peek() != ')')
        {
            if (arguments.Count > 0)
                Expect(',');
            arguments.Add(ParseArgument());
        }
        Expect(')');

        // Takes the first method, in reflection order, whose name and count of non-environment
        // parameters match; DeclaredOnly keeps inherited object methods out.
        MethodInfo method = libraries.SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
            .FirstOrDefault(m => m.Name == name && FunctionParameters(m).Length == arguments.Count)
            ?? throw new MissingMethodException($"No function {name} with {arguments.Count} arguments");
        ParameterInfo[] parameters = FunctionParameters(method);
        var values = new List<object>();
        if (parameters.Length < method.GetParameters().Length)
            values.Add(environment);
        for (int i = 0; i < parameters.Length; i++)
            values.Add(arguments[i] is Literal literal ? Convert.ChangeType(literal.Text, parameters[i].ParameterType, Invariant) : arguments[i]);
        object target = method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType);
        return method.Invoke(target, values.ToArray());
    }

    static ParameterInfo[] FunctionParameters(MethodInfo method)
    {
        ParameterInfo[] parameters = method.GetParameters();
        return parameters.Length > 0 && parameters[0].ParameterType == typeof(IExpressionEnvironment) ? parameters.Skip(1).ToArray() : parameters;
    }

    static object ParseArgument()
    {
        if (Peek() == '"')
        {
            position++;
            string value = ReadWhile(c => c != '"');
            Expect('"');
            return new Literal(value);
        }
        // Looks ahead over a name for '(' and then rewinds, so the same text is read again either
        // as a call or as a literal.
        int start = position;
        ReadWhile(c => char.IsLetterOrDigit(c) || c == '_');
        bool call = Peek() == '(';
        position = start;
        // A bare literal runs to the next ',' or ')' and is trimmed, so it may hold spaces but not
        // commas.
        return call ? ParseCall() : new Literal(ReadWhile(c => c != ',' && c != ')').Trim());
    }

    static char Peek()
    {
        while (position < text.Length && char.IsWhiteSpace(text[position]))
            position++;
        return position < text.Length ? text[position] : '\0';
    }

    static void Expect(char c)
    {
        if (Peek() != c)
            throw new FormatException($"Expected '{c}' at position {position} of {text}");
        position++;
    }

    static string ReadWhile(Func<char, bool> accept)
    {
        Peek();
        int start = position;
        while (position < text.Length && accept(text[position]))
            position++;
        return text.Substring(start, position - start);
    }

    /// <summary>
    /// Marks text still waiting for conversion, so a string returned by a nested call passes
    /// through unconverted.
    /// </summary>
    record Literal(string Text);
}
