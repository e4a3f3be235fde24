/*
 * Checks Rounder: direction 0 rounds up, 1 to the nearest multiple and 2 down, then the adjustment
 * is added; a zero multiple returns the value unchanged.
 */
using Sage.Expressions.Line50;
using Xunit;

public class RounderTests
{
    [Fact]
    public void RounderSnapsToTheMultipleAndAddsTheAdjustment()
    {
        // Direction 0 takes 1.23 up to 1.25, and adding -0.01 gives 1.24.
        Assert.Equal(1.24, Rounder.CreateRounder(1, 0, 0.05, -0.01).Round(1.23), 10);
    }

    [Theory]
    [InlineData(0, 1.21, 1.25)]
    [InlineData(1, 1.225, 1.25)]
    [InlineData(1, 1.22, 1.2)]
    [InlineData(2, 1.24, 1.2)]
    public void EachDirectionRounds(int direction, double value, double expected)
    {
        Assert.Equal(expected, Rounder.CreateRounder(1, direction, 0.05, 0).Round(value), 10);
    }

    [Fact]
    public void ZeroMultipleLeavesTheValue()
    {
        Assert.Equal(1.234, Rounder.CreateRounder(1, 0, 0, 0.5).Round(1.234));
    }
}
