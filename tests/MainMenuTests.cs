using Xunit;

namespace Tests
{
	public class MainMenuTests : GameTest
	{
		[Fact]
		public void MainMenuOffersNewGame()
		{
			Assert.Contains("New Game", Run("screen"));
		}
	}
}
