using System;
using System.IO;
using System.Linq;
using Assets.Scripts.UserInterface.MainMenu;
using Example;
using UnityEngine;
using Warlord.Buildings;
using Warlord.Cells;
using Warlord.Hex;
using Warlord.Stage;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Starts the game as the example does, in a fresh data folder, at the main menu.
	/// </summary>
	public abstract class GameTest : IDisposable
	{
		private static readonly string ShippedAssets = Host.StreamingAssetsPath;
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
			ResetSettings();
			Host.LoadScene("mainmenu");
			Commands.Frames(Commands.FramesAfterCommand);
		}

		public void Dispose()
		{
			Host.StreamingAssetsPath = ShippedAssets;
		}

		/// <summary>
		/// The shipped levels copied into the test's data folder, which the menu then lists, so a test may
		/// add levels there. Returns the copy's levels folder.
		/// </summary>
		protected static string CopyLevels()
		{
			string levels = Path.Combine(Host.PersistentDataPath, "assets", "levels");
			Directory.CreateDirectory(levels);
			foreach (string file in Directory.GetFiles(Path.Combine(ShippedAssets, "levels")))
			{
				File.Copy(file, Path.Combine(levels, Path.GetFileName(file)));
			}
			Host.StreamingAssetsPath = Path.GetDirectoryName(levels);
			return levels;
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

		/// <summary>
		/// The settings objects outlive scenes, and so tests: each test starts from the defaults
		/// (animations on, no development build, no fast AI fight), saved where the menu reads them.
		/// </summary>
		private static void ResetSettings()
		{
			Host.PointerOverUi = false;
			if (GlobalSettings.Instance == null)
			{
				return;
			}
			GlobalSettings.Instance.IsDevEnvironment = false;
			GlobalSettings.Instance.DisabledAnimations = false;
			GlobalSettings.Instance.MusicVolume = 0.8f;
			GlobalSettings.Instance.SfxVolume = 1f;
			LocalSettings.Instance.ShowFastAiFight = false;
			SettingsManagerIo.SaveSettings();
		}

		/// <summary>
		/// Starts a shipped small map from the main menu, in the development build when dev is set
		/// (the editor panel shows, any team's units move and any team's building buys).
		/// </summary>
		protected static void StartLevel(string name, bool dev = false)
		{
			GlobalSettings.Instance.IsDevEnvironment = dev;
			Run("press New Game", "press Small Size Maps", "press " + name);
		}

		/// <summary>
		/// On Meadow Duel (development build), builds a neutral city at (22, 25) with the editor and has the
		/// red infantry at (21, 25) move onto it and start capturing it. Returns the city.
		/// </summary>
		protected static Building StartCapturingACity()
		{
			StartLevel("Meadow Duel", dev: true);
			Run("press Team", "press Neutral", "press Buildings", "press City", "click 22 25", "press Construction Off",
				"click 21 25", "click 22 25", "press Capture");
			return CellAt(22, 25).GetBuilding();
		}

		/// <summary>
		/// Lets the game run with the pointer resting on the UI (as on a button the player just
		/// pressed), so the board is not hovered meanwhile.
		/// </summary>
		protected static void Wait(float seconds)
		{
			Host.PointerOverUi = true;
			Run("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The game's cell at offset coordinates x, z (as `screen` prints them).
		/// </summary>
		protected static Cell CellAt(int x, int z)
		{
			return StageManager.Instance.hexGrid.GetCells().Single(c => c.HexCoordinates.Equals(HexCoordinates.FromOffsetCoordinates(x, z)));
		}
	}
}
