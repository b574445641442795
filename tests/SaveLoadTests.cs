/*
 * Covers saving and loading. These are manual slots written from the map menu, the autosave
 * written as a turn starts, and Continue picking the newest save. GameFileIo also reads save files
 * back newest first and skips ones it cannot read. PlayDayZero brings the game-driven tests to
 * red's turn of day 1 with animations off, so fights settle at once.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Warlord.Utils;
using Xunit;

namespace Tests
{
	public class SaveLoadTests : GameTest
	{
		/// <summary>
		/// Meadow Duel with animations off, to day 1: the red infantry walks to (23, 23) and the turn
		/// ends; the blue infantry comes to (27, 24) and the red turn starts. Returns the screen with the
		/// menu of an empty cell on day 0.
		/// </summary>
		private static string PlayDayZero()
		{
			// Animations are turned off from the settings menu before the level starts, as the
			// setting is read from there.
			Run("press Settings", "press Disable Animations", "press Back");
			StartLevel("Meadow Duel");
			// (25, 40) is an empty cell whose click opens the map menu. The menu is printed on day
			// 0, and the next click closes it before the infantry moves.
			string menu = Run("click 25 40", "screen");
			Run("click 25 40", "click 21 25", "click 23 23", "click 25 40", "press End Turn", "wait 8");
			return menu;
		}

		[Fact]
		public void SaveIsOfferedFromDayOneAndASlotLoadsBackEnergyMoneyAndDay()
		{
			// A data folder whose path holds digits, as a player's may.
			Host.PersistentDataPath = Path.Combine(Host.PersistentDataPath, "player 123456");
			// On day 0 the menu offers Load but no Save.
			Assert.Contains("[Exit Map]\n[Load]\n[End Turn]\n", PlayDayZero());
			// Blue drops from 100 to 45 (55 damage) and strikes back 24.75, leaving red at 75.25.
			Run("click 23 23", "click 26 23", "press Attack", "click 27 24");
			string saved = Run("screen");
			Assert.Contains("7350 $\nDay 1\n", saved);
			Assert.Contains("(26, 23) Meadow, unit Infantry Team Red 75.25\n(24, 24) Meadow: Trees Neutral\n(27, 24) Meadow, unit Infantry Team Blue 45\n", saved);
			// The first slot holds day 1 with these energies.
			Run("click 25 40", "press Save", "press empty slot 1");

			// Another turn round makes day 2, so loading slot 1 later is a real step back.
			Assert.Contains("Day 2\n", Run("click 25 40", "press End Turn", "wait 8", "screen"));
			Run("click 25 40", "press Save", "press empty slot 2");
			// Each slot is its own numbered file in the data folder.
			Assert.Equal(new[] { "slot_1.dat", "slot_2.dat" }, Directory.GetFiles(Host.PersistentDataPath, "slot_*").Select(Path.GetFileName).OrderBy(f => f));
			Run("click 25 40", "press Load", "press slot_1");
			// The loaded slot prints exactly the screen captured when it was saved.
			Assert.Equal(saved, Run("screen"));
		}

		[Fact]
		public void AutosaveIsListedAndContinueLoadsTheNewestSave()
		{
			PlayDayZero();
			// The infantry moves to (24, 22) before slot 1 is saved; the autosave still has it
			// active at (23, 23), which tells the two saves apart.
			Run("click 23 23", "click 24 22", "click 25 40", "press Save", "press empty slot 1", "click 25 40", "press Exit Map");

			string autosaves = Run("press Load Game", "press Autosaves", "screen");
			Assert.Contains("[autosave_Meadow Duel]", autosaves);
			// The Autosaves list holds only autosave files, not slots.
			Assert.DoesNotContain("slot_1", autosaves);
			// Written as the red turn of day 1 started.
			string autosave = Run("press autosave_Meadow Duel", "screen");
			Assert.Contains("Team Red\n7350 $\nDay 1\n", autosave);
			Assert.Contains("(23, 23) Meadow, unit Infantry Team Red 100 active\n", autosave);

			Assert.Contains("[slot_1]", Run("click 25 40", "press Exit Map", "press Load Game", "press Slots", "screen"));
			// The slot, written after the autosave, is the newest.
			string screen = Run("press Back", "press Back", "press Continue", "screen");
			Assert.Contains("(24, 22) Meadow, unit Infantry Team Red 100\n", screen);
		}

		[Fact]
		public void SaveFilesAreReadBackNewestFirstAndUnreadableOnesSkipped()
		{
			string folder = Host.PersistentDataPath;
			// Each part of a save is filled with distinct values, so the read-back checks can tell
			// the fields apart.
			var older = new GameFileIo.TotalData { NumDay = 4, LevelName = "Older", DateTime = new DateTime(2020, 1, 2) };
			older.TeamData.Add(new GameFileIo.TeamData { Id = 1, AmountOfMoney = 1234.5f });
			older.UnitData.Add(new GameFileIo.UnitData { Position = "(3, 4)", UnitTypeName = "Apc", TeamId = 0, IsActive = true, Energy = 45.25f, Rotation = 60f });
			older.CellData.Add(new GameFileIo.CellData { X = 3, Z = 4, CellType = "Hill", HasStreet = true });
			GameFileIo.SaveData(Path.Combine(folder, "slot_1.dat"), older);
			// Back-dating slot_1 by an hour makes the autosave, written after it, the newer one by
			// file time.
			File.SetLastWriteTimeUtc(Path.Combine(folder, "slot_1.dat"), DateTime.UtcNow.AddHours(-1));
			GameFileIo.SaveData(Path.Combine(folder, "autosave_Newer.dat"), new GameFileIo.TotalData { LevelName = "Newer" });
			// The unreadable slot_2 must be skipped, not listed.
			File.WriteAllText(Path.Combine(folder, "slot_2.dat"), "not a save");

			var saves = GameFileIo.LoadSavefiles();
			Assert.Equal(new[] { "autosave_Newer.dat", "slot_1.dat" }, saves.Values.Select(Path.GetFileName));
			// The last key belongs to slot_1.dat, the older save.
			GameFileIo.TotalData read = saves.Keys.Last();
			Assert.Equal((4, "Older", new DateTime(2020, 1, 2)), (read.NumDay, read.LevelName, read.DateTime));
			Assert.Equal((1, 1234.5f), (read.TeamData.Single().Id, read.TeamData.Single().AmountOfMoney));
			GameFileIo.UnitData unit = read.UnitData.Single();
			Assert.Equal(("(3, 4)", "Apc", 0, true, 45.25f, 60f), (unit.Position, unit.UnitTypeName, unit.TeamId, unit.IsActive, unit.Energy, unit.Rotation));
			GameFileIo.CellData cell = read.CellData.Single();
			Assert.Equal((3, 4, "Hill", true), (cell.X, cell.Z, cell.CellType, cell.HasStreet));
		}
	}
}
