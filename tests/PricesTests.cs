/*
 * Checks price calculation by method number, rate, static price and rounder, with 80 and 200
 * passed as the price inputs in every call.
 */
using Sage.Expressions.Line50;
using Xunit;

public class PricesTests
{
    /// <summary>
    /// A zero multiple makes the rounder leave values unchanged.
    /// </summary>
    static readonly Rounder NoRounding = Rounder.CreateRounder(1, 1, 0, 0);

    [Fact]
    public void PricesApplyTheMethodTheRateAndTheRounder()
    {
        Prices prices = new Prices();
        // Method 4 with 25 gives 100, which the rounder keeps on its 0.05 multiple and then
        // adjusts by -0.01 to 99.99.
        Assert.Equal(99.99, prices.CalculatePrice(4, 25, 1, 80, 200, false, 0, 2, Rounder.CreateRounder(1, 0, 0.05, -0.01)), 10);
        Assert.Equal(25, prices.CalculateCustomerListPrice(0, 12.5, 2, 80, 200, false, 0, 2, true, NoRounding), 10);
        Assert.Equal(200, prices.CalculateCustomerListPrice(4, 25, 2, 80, 200, false, 0, 2, true, NoRounding), 10);
        Assert.Equal(400, prices.CalculateCustomerListPrice(1, 0, 2, 80, 200, false, 0, 2, false, NoRounding), 10);
    }

    /// <summary>
    /// The data fits these rules: method 2 takes 15% off 200, method 3 takes the value off 200 but
    /// stops at 0, method 4 adds 25% to 80, method 5 adds 15 to 80, method 6 adds 15% to 200, and
    /// method 7 returns the value.
    /// </summary>
    [Theory]
    [InlineData(0, 12.344, 12.34)]
    [InlineData(1, 15, 200)]
    [InlineData(2, 15, 170)]
    [InlineData(3, 15, 185)]
    [InlineData(3, 300, 0)]
    [InlineData(4, 25, 100)]
    [InlineData(5, 15, 95)]
    [InlineData(6, 15, 230)]
    [InlineData(7, 15, 15)]
    public void EachMethodGivesItsPrice(int method, double value, double expected)
    {
        Assert.Equal(expected, new Prices().CalculatePrice(method, value, 1, 80, 200, false, 0, 2, NoRounding), 10);
    }

    [Fact]
    public void StaticPriceIsReturnedAsGiven()
    {
        Assert.Equal(9.999, new Prices().CalculatePrice(4, 25, 2, 80, 200, true, 9.999, 2, NoRounding));
    }

    [Fact]
    public void RateNearZeroIsTakenAsOne()
    {
        Assert.Equal(200, new Prices().CalculatePrice(1, 0, 0, 80, 200, false, 0, 2, NoRounding), 10);
        Assert.Equal(200, new Prices().CalculateCustomerListPrice(1, 0, 0.0000001, 80, 200, false, 0, 2, true, NoRounding), 10);
    }
}
