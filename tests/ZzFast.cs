using Xunit;
using UnityEngine;
using Warlord.Stage;
namespace Tests
{
	public class ZzFast : GameTest
	{
		[Fact]
		public void T()
		{
			LocalSettings.Instance.ShowFastAiFight = true;
			StartLevel("Meadow Duel");
			string screen = "";
			var sw = System.Diagnostics.Stopwatch.StartNew();
			for (int i = 0; i < 40 && !screen.Contains(" wins!"); i++) { Wait(30); screen = Run("screen"); System.Console.Error.WriteLine(sw.ElapsedMilliseconds + " " + screen.Split('\n')[3] + (i % 5 == 0 || screen.Contains("wins") ? "\n" + screen : "")); }
		}
	}
}
