/*
 * Turns accounting period numbers into calendar dates and reads or sums nominal ledger period
 * fields. Dates start from the first day of the company's start month, either in the stored
 * financial year or in a given year. Period fields are found by adding the period number to a
 * field-name prefix. The RequiredField attributes list the fields that the methods read from
 * env.Fields.
 */
#pragma warning disable 1591
using System;

namespace Sage.Expressions.Line50
{
    [FunctionLibrary(FunctionLibraryOptions.None)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Period
    {
        [RequiredField("COMPANY.START_MONTH")]
        [RequiredField("COMPANY.FINANCIAL_YEAR")]
        public DateTime DateFromPeriod(IExpressionEnvironment env, int Period)
        {
            // The date is built before the period is checked, so an invalid stored month or year
            // throws even when Period is valid. Example: start month 4, year 2020, period 3 gives
            // 2020-04-01 plus 2 months, which is 2020-06-01.
            DateTime dt = new DateTime(Convert.ToInt32(env.Fields["COMPANY.FINANCIAL_YEAR"].Value), Convert.ToInt32(env.Fields["COMPANY.START_MONTH"].Value), 1);
            if (Period > 0 && Period < 13)
            {
                dt = dt.AddMonths(Period-1);
                return dt;
            }
            else
                throw new ArgumentOutOfRangeException("Period must be between 1 and 12");
        }

        [RequiredField("COMPANY.START_MONTH")]
        public DateTime DateFromPeriod(IExpressionEnvironment env, int Period, int Year, bool MonthEnd)
        {
            // Same as the overload above, except that the caller supplies the year. The start
            // month is still read from the company record.
            DateTime dt = new DateTime(Year, Convert.ToInt32(env.Fields["COMPANY.START_MONTH"].Value), 1);
            // Periods 0 and 13 skip the month arithmetic and return fixed early and late dates,
            // ignoring Year and MonthEnd. A valid Year and start month are still needed, because
            // dt is built first.
            if (Period > 0 && Period < 13)
            {
                dt = dt.AddMonths(Period-1);
                if (MonthEnd)
                {
                    // Month end is the first day of the next month minus one day. Example: start
                    // month 4, year 2020, period 11 gives 2021-02-01, then 2021-03-01, then
                    // 2021-02-28.
                    dt = dt.AddMonths(1);
                    dt = dt.AddDays(-1);
                }
                return dt;
            }
            else if (Period == 0)
                return new DateTime(1980, 1, 1);
            else if (Period == 13)
                return new DateTime(2099,12,31);
            else
                throw new ArgumentOutOfRangeException("Period must be between 0 and 13");
        }

        [RequiredField("COMPANY.START_MONTH")]
        public DateTime DateFromPeriod(IExpressionEnvironment env, int Period, int Year)
        {
            // Delegates with MonthEnd false, so the result is the first day of the period.
            return DateFromPeriod(env, Period, Year, false);
        }

        /// <summary>
        /// Sums the period fields From..To for a prefix such as "NOMINAL_LEDGER.BALANCE_MTH". From
        /// 0 adds the brought-forward field and To 13 adds the future field. Example: BALANCE_MTH
        /// with From 0 and To 3 sums BALANCE_BF, BALANCE_MTH1, BALANCE_MTH2 and BALANCE_MTH3.
        /// </summary>
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH1")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_FUTURE")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH2")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH3")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH4")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH5")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH6")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH7")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH8")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH9")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH10")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH11")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH12")]
        [NumericalSchemaDetails(2)]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH1")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH2")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH3")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH4")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH5")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH6")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH7")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH8")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH9")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH10")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH11")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH12")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_BF")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH1")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH2")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH3")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH4")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH5")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH6")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH7")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH8")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH9")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH10")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH11")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH12")]
        public double PeriodAggregate(IExpressionEnvironment env, string Prefix, int From, int To)
        {
            double fValue = 0;
            if (From == 0)
            {
                string sField = "";
                // Prior-year and budget prefixes have no brought-forward field. For them the value
                // is skipped, but From is still moved past 0.
                if (!(Prefix.Contains("PRIOR_YR_MTH") || Prefix.Contains("BUDGET_MTH")))
                {
                    if (Prefix.EndsWith("_MTH"))
                    {
                        sField = Prefix;
                        // Replace changes every "_MTH" in the prefix, not only the trailing one.
                        sField = sField.Replace("_MTH", "_BF");
                    }
                    else
                        sField = Prefix + "_BF";

                    fValue += Convert.ToDouble(env.Fields[sField].Value);
                }
                // Moves From to 1 so that the loop never reads a "…MTH0" field.
                From++;
            }
            if (To == 13)
            {
                string sField = "";
                if (!(Prefix.Contains("PRIOR_YR_MTH") || Prefix.Contains("BUDGET_MTH")))
                {
                    if (Prefix.EndsWith("_MTH"))
                    {
                        sField = Prefix;
                        sField = sField.Replace("_MTH", "_FUTURE");
                    }
                    else
                        sField = Prefix + "_FUTURE";

                    fValue += Convert.ToDouble(env.Fields[sField].Value);
                }
                // Moves To back to 12 so that the loop never reads a "…MTH13" field. With From 13
                // and To 13 only the future value is added.
                To--;
            }
            // When From is greater than To the loop adds nothing, and the result is 0 plus any
            // brought-forward or future value.
            for (int i = From; i <= To; i++)
            {
                string sField = Prefix + i.ToString();
                fValue += Convert.ToDouble(env.Fields[sField].Value);
            }
            return fValue;
        }
        /// <summary>
        /// Reads one period field, e.g. prefix "NOMINAL_LEDGER.BUDGET_MTH" with PeriodID 5 reads
        /// "NOMINAL_LEDGER.BUDGET_MTH5". PeriodID is not range-checked, so 0 or 13 form field names
        /// outside the listed ones.
        /// </summary>
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH2")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH3")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH4")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH1")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH6")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH7")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH8")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH9")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH10")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH11")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH12")]
        [NumericalSchemaDetails(2)]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH2")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH3")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH1")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH1")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH4")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH5")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH6")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH7")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH8")]
        [RequiredField("NOMINAL_LEDGER.BUDGET_MTH5")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH9")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH10")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH11")]
        [RequiredField("NOMINAL_LEDGER.PRIOR_YR_MTH12")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH2")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH3")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH4")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH5")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH6")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH7")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH8")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH9")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH10")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH11")]
        [RequiredField("NOMINAL_LEDGER.BALANCE_MTH12")]
        public double PeriodValue(IExpressionEnvironment env, string Prefix, int PeriodID)
        {
            string sField = Prefix + PeriodID.ToString();
            return Convert.ToDouble(env.Fields[sField].Value);
        }
    }
}
#pragma warning restore 1591
