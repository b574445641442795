using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Starts the game as the example does, in a fresh data folder, at the main menu.
	/// </summary>
	public abstract class GameTest
	{
		private static bool registered;

		protected GameTest()
		{
			Host.PersistentDataPath = Path.Combine(Path.GetTempPath(), "warlord-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Host.PersistentDataPath);
			if (!registered)
			{
				Scenes.Register();
				registered = true;
			}
			Host.LoadScene("mainmenu");
			Commands.Frames(Commands.FramesAfterCommand);
		}

		protected static string Run(params string[] lines)
		{
			string printed = string.Empty;
			foreach (string line in lines)
			{
				printed += Commands.Run(line);
			}
			return printed;
		}
	}
}
