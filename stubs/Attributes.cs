// Stand-in for the host program's expression engine: the attributes that mark a function library
// and describe its functions. The host reads them; here they only mark.
using System;

namespace Sage.Expressions
{
    public enum FunctionLibraryOptions
    {
        None
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class FunctionLibraryAttribute : Attribute
    {
        public FunctionLibraryAttribute(FunctionLibraryOptions options)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class RequiredFieldAttribute : Attribute
    {
        public RequiredFieldAttribute(string field)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class NumericalSchemaDetailsAttribute : Attribute
    {
        public NumericalSchemaDetailsAttribute(int decimalPlaces)
        {
        }
    }
}
