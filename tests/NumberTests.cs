/*
 * Checks `Number`, built from a float and a `Multiplier` step through `n`. The tests cover its
 * arithmetic, its comparisons and its short text form.
 */
using Xunit;

public class NumberTests
{
	static Number n(float value, Number.Multiplier m = Number.Multiplier.Zero) => new Number(value, m);

	[Fact]
	public void arithmeticCarriesAcrossMultipliers()
	{
		// 999 + 2 = 1001 crosses into thousands and becomes 1.001K.
		Assert.Equal(n(1.001f, Number.Multiplier.Thousand), n(999).add(n(2)));
		Assert.Equal(n(2, Number.Multiplier.Million), n(1.5f, Number.Multiplier.Million).add(n(500, Number.Multiplier.Thousand)));
		Assert.Equal(n(999), n(1, Number.Multiplier.Thousand).subtract(n(1)));
		// 2M - 1.5M = 0.5M, which drops a step to 500K.
		Assert.Equal(n(500, Number.Multiplier.Thousand), n(2, Number.Multiplier.Million).subtract(n(1.5f, Number.Multiplier.Million)));
		Assert.Equal(Number.convertToNumber(0), n(150).subtract(n(150)));
		Assert.Equal(n(6, Number.Multiplier.Billion), n(2, Number.Multiplier.Thousand).multiply(n(3, Number.Multiplier.Million)));
		Assert.Equal(n(2, Number.Multiplier.Thousand), n(500).multiply(4));
		// pow(20, 3) = 8000, carried up to 8K; a power of 0 gives 1.
		Assert.Equal(n(8, Number.Multiplier.Thousand), Number.pow(20, 3));
		Assert.Equal(n(1), Number.pow(1.25f, 0));
		Assert.Equal(n(1.5f, Number.Multiplier.Million), Number.convertToNumber(1500000));
	}

	[Fact]
	public void comparesByMultiplierThenValue()
	{
		// 1M beats 999.9K because the larger multiplier decides before the value.
		Number million = n(1, Number.Multiplier.Million), below = n(999.9f, Number.Multiplier.Thousand);
		Assert.True(million.isGreaterThen(below));
		Assert.True(below.isSmallerThen(million));
		Assert.False(million.isSmallerThen(below));
		Assert.True(n(1, Number.Multiplier.Thousand).isGreaterOrEqualTo(Number.convertToNumber(1000)));
		Assert.False(n(999).isGreaterOrEqualTo(n(1, Number.Multiplier.Thousand)));
		Assert.True(n(2, Number.Multiplier.Thousand).isGreaterThen(999));
		Assert.False(Number.convertToNumber(0).isGreaterThen(0));
	}

	/// <summary>
	/// The text keeps three digits and cuts the rest off rather than rounding: 3219000 becomes
	/// 3.21M and 999.99 becomes 999.
	/// </summary>
	[Theory]
	[InlineData(12500, "12.5K")]
	[InlineData(3219000, "3.21M")]
	[InlineData(999.99, "999")]
	public void shortTextKeepsThreeDigitsCutOff(double amount, string text)
	{
		Assert.Equal(text, Number.convertToNumber(amount).ToString());
	}
}
