#pragma warning disable 1591

namespace Sage.Expressions.Line50
{
    [FunctionLibrary(FunctionLibraryOptions.None)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ForeignCurrency
    {
        /// <summary>
        /// Converts a base-currency amount; the exchange rate is foreign units to one base unit.
        /// </summary>
        public static double BaseToForeign(double exchangeRate, double baseValue)
        {
            return baseValue * exchangeRate;
        }
    }
}
#pragma warning restore 1591
