/*
 * Works out customer list prices from a pricing-method code, a method value, and cost and sales
 * prices. Cost and sales are first converted with an exchange rate and rounded to the given
 * decimal places. The method is then applied, and the result is rounded either to decimal places
 * (fixed prices) or by a Rounder. A static price, when present, replaces the whole calculation.
 */
#pragma warning disable 1591
using System;



namespace Sage.Expressions.Line50
{
    [FunctionLibrary(FunctionLibraryOptions.None)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Prices
    {
	    

        /// <summary>
        /// Callers pass these as plain ints, so the numeric values are part of the contract.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
	    public enum PricingMethod
	    {
            PL_FIXED	        = 0,
            PL_STANDARD	        = 1,
            PL_DECPERCENT	    = 2,
            PL_DECVALUE	        = 3,
            PL_MARKUPCOST	    = 4,
            PL_MARKUPVALUE	    = 5,
            PL_MARKUPSALES	    = 6,
            PL_MAX		
	    }

        [System.Runtime.InteropServices.ComVisible(false)]
        private double GetPrice (int iType, double value, double Cost, double Sales, int iDP, Rounder rounder)
        {
			// Fixed prices are rounded only to iDP decimal places; every other method goes through
			// the supplied rounder.
			if ((PricingMethod)iType != PricingMethod.PL_FIXED)
                return rounder.Round(GetPriceUnrounded((PricingMethod)iType, value, Cost, Sales, iDP));
			else
                return Math.Round(GetPriceUnrounded((PricingMethod)iType, value, Cost, Sales, iDP), iDP);
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        private double GetPriceUnrounded(PricingMethod iType, double Value, double Cost, double Sales, int DP)
        {
            double fPrice;
            switch (iType) 
	        {
	        case PricingMethod.PL_FIXED:
                {
                    return Value;
                }

	        case PricingMethod.PL_STANDARD:
                {
                    return Sales;
                }

            case PricingMethod.PL_DECPERCENT:
                {
                    // Example: Sales 50 and Value 10 give 50 × 0.9 = 45.
                    return Sales * (1 - Value / 100);
                }
	        case PricingMethod.PL_DECVALUE:
                {
                    fPrice = Sales - Value;

                    // A discount larger than the sales price is clamped to 0 instead of going
                    // negative.
                    if (fPrice < 0)
                        fPrice = 0;

                    return fPrice;
                }
	        case PricingMethod.PL_MARKUPCOST:
                {
                    // Example: Cost 20 and Value 25 give 20 × 1.25 = 25.
                    return Cost * (1 + Value / 100);
                }
	        case PricingMethod.PL_MARKUPVALUE:
                {
                    return Cost + Value;
                }
            case PricingMethod.PL_MARKUPSALES:
                {
                    return Sales * (1 + Value / 100);
                }
	        // Codes outside the enum fall back to the raw value, like a fixed price.
	        default:
                {
                    return Value;
                }
	        }            
        }

        public double CalculateCustomerListPrice(int iType, double value, double ExchangeRate, double PurchasePrice, double SalesPrice,
                bool bHasStaticPrices, double StaticPrice, int iDP, bool ConvertCurrency, Rounder rounder)
        {
            // Rates below 0.0000005, including zero and negatives, are treated as 1, which means
            // no conversion.
            if (ExchangeRate < 0.0000005)
                ExchangeRate = 1.0;

            // When the result is converted, cost and sales stay in base so the rate applies once.
            double price = this.CalculatePrice(iType, value, ConvertCurrency ? 1.0 : ExchangeRate, PurchasePrice, SalesPrice, bHasStaticPrices, StaticPrice, iDP, rounder);

            // The final converted price is rounded to iDP directly, without the rounder.
            if (ConvertCurrency)
                return Math.Round(ForeignCurrency.BaseToForeign(ExchangeRate, price), iDP);

            return price;
        }

        public double CalculatePrice(int iType, double dfValue, double dfExchangeRate, double dfPurchasePrice, double dfSalesPrice,
            bool bHasStaticPrices, double StaticPrice, int iDP, Rounder rounder)
        {
            if (dfExchangeRate < 0.0000005)
                dfExchangeRate = 1.0;

            // A static price is returned as it is, with no conversion or rounding.
            if (!bHasStaticPrices)
            {
                // Cost and sales are each converted and rounded to iDP before the pricing method
                // is applied.
                return GetPrice(iType, dfValue, Math.Round(ForeignCurrency.BaseToForeign(dfExchangeRate, dfPurchasePrice), iDP),
                    Math.Round(ForeignCurrency.BaseToForeign(dfExchangeRate, dfSalesPrice), iDP), iDP, rounder);
            }
            else
                return StaticPrice;
        }
    }
}
#pragma warning restore 1591
