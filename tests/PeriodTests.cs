/*
 * Checks Period's date and ledger functions against environments built from name/value pairs,
 * where a later pair with the same name replaces an earlier one.
 */
using System;
using System.Collections.Generic;
using Sage.Expressions;
using Sage.Expressions.Line50;
using Xunit;

public class PeriodTests
{
    static IExpressionEnvironment Fields(params (string Name, object Value)[] fields)
    {
        var values = new Dictionary<string, object>();
        foreach (var field in fields)
            values[field.Name] = field.Value;
        return new ExpressionEnvironment(values);
    }

    /// <summary>
    /// The year starts in month 10 of 2021, so period 1 is October and period 4 falls in January
    /// 2022, or in January 2021 when year 2020 is given.
    /// </summary>
    readonly IExpressionEnvironment company = Fields(("COMPANY.START_MONTH", 10), ("COMPANY.FINANCIAL_YEAR", 2021));

    [Fact]
    public void DateFromPeriodCountsMonthsFromTheStartMonth()
    {
        Period period = new Period();
        Assert.Equal(new DateTime(2022, 1, 1), period.DateFromPeriod(company, 4));
        Assert.Equal(new DateTime(2021, 1, 1), period.DateFromPeriod(company, 4, 2020));
        // The true flag gives the period's last day: period 5 of 2020 is February 2021, which ends
        // on the 28th.
        Assert.Equal(new DateTime(2021, 2, 28), period.DateFromPeriod(company, 5, 2020, true));
    }

    [Fact]
    public void PeriodsZeroAndThirteenReachThePastAndTheFuture()
    {
        Period period = new Period();
        Assert.Equal(new DateTime(1980, 1, 1), period.DateFromPeriod(company, 0, 2021, true));
        Assert.Equal(new DateTime(2099, 12, 31), period.DateFromPeriod(company, 13, 2021));
    }

    [Fact]
    public void PeriodOutsideItsRangeThrows()
    {
        Period period = new Period();
        // Without a year, periods 0 and 13 throw; with a year they reach 1980 and 2099, but period
        // 14 still throws.
        Assert.Throws<ArgumentOutOfRangeException>(() => period.DateFromPeriod(company, 0));
        Assert.Throws<ArgumentOutOfRangeException>(() => period.DateFromPeriod(company, 13));
        Assert.Throws<ArgumentOutOfRangeException>(() => period.DateFromPeriod(company, 14, 2021));
    }

    [Fact]
    public void PeriodAggregateAndPeriodValueReadTheLedgerFields()
    {
        IExpressionEnvironment ledger = Fields(("NOMINAL_LEDGER.BALANCE_BF", 1000), ("NOMINAL_LEDGER.BALANCE_MTH1", 1),
            ("NOMINAL_LEDGER.BALANCE_MTH2", 20), ("NOMINAL_LEDGER.BALANCE_MTH3", 300));
        Period period = new Period();
        // Period 0 reads BALANCE_BF and periods 1 to 3 read BALANCE_MTH1 to BALANCE_MTH3: 1000 + 1
        // + 20 + 300 = 1321.
        Assert.Equal(1321, period.PeriodAggregate(ledger, "NOMINAL_LEDGER.BALANCE_MTH", 0, 3));
        Assert.Equal(20, period.PeriodValue(ledger, "NOMINAL_LEDGER.BALANCE_MTH", 2));
    }

    [Fact]
    public void BroughtForwardAndFutureFieldsOnlyForBalancePrefixes()
    {
        var fields = new List<(string, object)>();
        for (int i = 1; i <= 12; i++)
            fields.Add(("NOMINAL_LEDGER.BUDGET_MTH" + i, i));
        // BUDGET_MTH over 0 to 13 sums months 1 to 12 to 78; period 13 of BALANCE_MTH adds
        // BALANCE_FUTURE, giving 12 + 5000; prefix SALES reads SALES_BF, giving 4 + 3.
        Assert.Equal(78, new Period().PeriodAggregate(Fields(fields.ToArray()), "NOMINAL_LEDGER.BUDGET_MTH", 0, 13));
        Assert.Equal(5012, new Period().PeriodAggregate(Fields(("NOMINAL_LEDGER.BALANCE_MTH12", 12), ("NOMINAL_LEDGER.BALANCE_FUTURE", 5000)),
            "NOMINAL_LEDGER.BALANCE_MTH", 12, 13));
        Assert.Equal(7, new Period().PeriodAggregate(Fields(("SALES_BF", 4), ("SALES1", 3)), "SALES", 0, 1));
    }
}
