// Stand-in for the host program's expression engine: the environment that the host hands each
// function, with the current record's fields, and one plain implementation that keeps them by name.
using System.Collections.Generic;

namespace Sage.Expressions
{
    public interface IExpressionEnvironment
    {
        IDictionary<string, ExpressionField> Fields { get; }
    }

    public class ExpressionField
    {
        public object Value { get; set; }
    }

    public class ExpressionEnvironment : IExpressionEnvironment
    {
        public ExpressionEnvironment(IDictionary<string, object> values)
        {
            foreach (KeyValuePair<string, object> pair in values)
                Fields[pair.Key] = new ExpressionField { Value = pair.Value };
        }

        public IDictionary<string, ExpressionField> Fields { get; } = new Dictionary<string, ExpressionField>();
    }
}
