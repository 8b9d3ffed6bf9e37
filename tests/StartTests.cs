using Xunit;

public class StartTests
{
	[Fact]
	public void aNewPlayerSeesTheTranslatedTutorialAndStartingMoney()
	{
		using Device phone = new Device();
		var screen = Device.screen(phone.play("wait 1", "show"));
		Assert.Equal("$150", screen["Canvas/MoneyDialog/Text"]);
		Assert.Equal("Hello there!", screen["Canvas/Tutorial/FirstDialog/Title"]);
	}
}
