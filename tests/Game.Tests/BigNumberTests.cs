/*
 * Pins BigNumber's string arithmetic by its outputs: unit carries in Mul, scaling of the smaller
 * unit in Add and Sub, the point where a far smaller operand is dropped, Mul on non-finite
 * factors, ToFixed trimming and cross-unit Compare, plus the ToBigEndian and FromBigEndian integer
 * extensions.
 */
using System;
using Xunit;

[Collection("Game")]
public class BigNumberTests
{
    // Each unit is 1000 of the one before: none, k, m, b, t, aa ... az, ba (az and ba borrow).
    [Theory]
    [InlineData("1", "2.000000k")]
    [InlineData("1k", "2.000000m")]
    [InlineData("1m", "2.000000b")]
    [InlineData("1b", "2.000000t")]
    [InlineData("1t", "2.000000aa")]
    [InlineData("1ay", "2.000000az")]
    [InlineData("1az", "2.000000ba")]
    public void MulCarriesIntoTheNextUnit(string a, string expected)
    {
        // 2000 is two times one unit step, so each row lands exactly one unit up, printed with six
        // decimals.
        Assert.Equal(expected, BigNumber.Mul(a, 2000));
    }

    [Fact]
    public void AddAndSubScaleTheSmallerUnit()
    {
        // 200k is scaled to 0.2m before adding, giving 1.700000m; 5k is two steps below b, so it
        // adds 0.000005b.
        Assert.Equal("1.700000m", BigNumber.Add("1.5m", "200k"));
        Assert.Equal("1.000005b", BigNumber.Add("1b", "5k"));
        Assert.Equal("0.800000m", BigNumber.Sub("1m", "200k"));
        Assert.Equal("-0.800000m", BigNumber.Sub("200k", "1m"));
        Assert.Equal("0.000000", BigNumber.Sub("1k", "1000"));
    }

    [Fact]
    public void ThreeUnitsApartTheLargerOperandWins()
    {
        // Three unit steps apart, the smaller operand is dropped: the larger comes back as
        // written, without six-decimal formatting, and the subtraction sets its sign.
        Assert.Equal("1t", BigNumber.Add("5k", "1t"));
        Assert.Equal("1t", BigNumber.Sub("1t", "5k"));
        Assert.Equal("-1t", BigNumber.Sub("5k", "1t"));
        Assert.Equal("1t", BigNumber.Sub("5k", "-1t"));
    }

    [Fact]
    public void MulAnswersNaNAndInfinity()
    {
        // Non-finite and huge factors give no product: NaN, positive infinity and double.MaxValue
        // return the input as written, while negative infinity returns 0.
        Assert.Equal("1.5m", BigNumber.Mul("1.5m", double.NaN));
        Assert.Equal("1.5m", BigNumber.Mul("1.5m", double.PositiveInfinity));
        Assert.Equal("0", BigNumber.Mul("1.5m", double.NegativeInfinity));
        Assert.Equal("2m", BigNumber.Mul("2m", double.MaxValue));
    }

    [Theory]
    [InlineData("12.5k", false, "12.5k")]
    [InlineData("12k", false, "12k")]
    [InlineData("0.5m", false, "500k")]
    [InlineData("12.25", true, "12")]
    public void ToFixedTrimsZerosAndThePoint(string num, bool removeDecimalOnNoUnit, string expected)
    {
        Assert.Equal(expected, BigNumber.ToFixed(num, 2, false, removeDecimalOnNoUnit));
    }

    [Fact]
    public void CompareAcrossUnits()
    {
        // Compare answers 1 when the first is larger, 2 when the second is, and 0 when they are
        // equal.
        Assert.Equal(1, BigNumber.Compare("1.5m", "200k"));
        Assert.Equal(2, BigNumber.Compare("200k", "1.5m"));
        Assert.Equal(0, BigNumber.Compare("1k", "1000"));
        Assert.True(BigNumber.Greater("1m", "999k"));
        Assert.False(BigNumber.Greater("1k", "1000"));
        Assert.True(BigNumber.GreaterOrEqual("1k", "1000"));
        Assert.False(BigNumber.GreaterOrEqual("1k", "2k"));
    }

    [Fact]
    public void BigEndianPutsTheHighByteFirstEachWidth()
    {
        Assert.Equal(new byte[] { 0x12, 0x34 }, BitConverter.GetBytes(((short)0x1234).ToBigEndian()));
        Assert.Equal(new byte[] { 0x12, 0x34, 0x56, 0x78 }, BitConverter.GetBytes(0x12345678.ToBigEndian()));
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, BitConverter.GetBytes(0x0102030405060708L.ToBigEndian()));
        Assert.Equal((short)0x1234, BitConverter.ToInt16(new byte[] { 0x12, 0x34 }).FromBigEndian());
        Assert.Equal(0x12345678, BitConverter.ToInt32(new byte[] { 0x12, 0x34, 0x56, 0x78 }).FromBigEndian());
        Assert.Equal(0x0102030405060708L, BitConverter.ToInt64(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }).FromBigEndian());
    }
}
