using Xunit;

public class NumberTests
{
	static Number n(float value, Number.Multiplier m = Number.Multiplier.Zero) => new Number(value, m);

	[Fact]
	public void arithmeticCarriesAcrossMultipliers()
	{
		Assert.Equal(n(1.001f, Number.Multiplier.Thousand), n(999).add(n(2)));
		Assert.Equal(n(2, Number.Multiplier.Million), n(1.5f, Number.Multiplier.Million).add(n(500, Number.Multiplier.Thousand)));
		Assert.Equal(n(999), n(1, Number.Multiplier.Thousand).subtract(n(1)));
		Assert.Equal(n(500, Number.Multiplier.Thousand), n(2, Number.Multiplier.Million).subtract(n(1.5f, Number.Multiplier.Million)));
		Assert.Equal(Number.convertToNumber(0), n(150).subtract(n(150)));
		Assert.Equal(n(6, Number.Multiplier.Billion), n(2, Number.Multiplier.Thousand).multiply(n(3, Number.Multiplier.Million)));
		Assert.Equal(n(2, Number.Multiplier.Thousand), n(500).multiply(4));
		Assert.Equal(n(8, Number.Multiplier.Thousand), Number.pow(20, 3));
		Assert.Equal(n(1), Number.pow(1.25f, 0));
		Assert.Equal(n(1.5f, Number.Multiplier.Million), Number.convertToNumber(1500000));
	}

	[Fact]
	public void comparesByMultiplierThenValue()
	{
		Number million = n(1, Number.Multiplier.Million), below = n(999.9f, Number.Multiplier.Thousand);
		Assert.True(million.isGreaterThen(below));
		Assert.True(below.isSmallerThen(million));
		Assert.False(million.isSmallerThen(below));
		Assert.True(n(1, Number.Multiplier.Thousand).isGreaterOrEqualTo(Number.convertToNumber(1000)));
		Assert.False(n(999).isGreaterOrEqualTo(n(1, Number.Multiplier.Thousand)));
		Assert.True(n(2, Number.Multiplier.Thousand).isGreaterThen(999));
		Assert.False(Number.convertToNumber(0).isGreaterThen(0));
	}

	[Theory]
	[InlineData(1234567.0)]
	[InlineData(0.5)]
	[InlineData(987654321e12)]
	public void savedValueAndMultiplierGiveTheSameNumber(double amount)
	{
		Number money = Number.convertToNumber(amount);
		Assert.Equal(money, new Number(money.getValue(), money.getMultiplier()));
		string[] cloud = (money.getValue() + "|" + (int)money.getMultiplier() + "|").Split('|');
		Assert.Equal(money, new Number(float.Parse(cloud[0]), (Number.Multiplier)int.Parse(cloud[1])));
	}

	[Theory]
	[InlineData(950, "950")]
	[InlineData(12500, "12.5K")]
	[InlineData(3219000, "3.21M")]
	[InlineData(999.99, "999")]
	[InlineData(1999, "1.99K")]
	[InlineData(0, "0")]
	public void shortTextKeepsThreeDigitsCutOff(double amount, string text)
	{
		Assert.Equal(text, Number.convertToNumber(amount).ToString());
	}
}
