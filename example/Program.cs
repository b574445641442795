using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Warlord.Cells;
using Warlord.Hex;
using Warlord.Stage;
using Warlord.Teams;

namespace Example
{
	/// <summary>
	/// Starts the game and plays it by typed commands, one a line, from standard input.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			// Only the exact word "--dev" turns on the debug build; any other argument is ignored
			// here.
			Host.IsDebugBuild = args.Contains("--dev");
			// The word right after "--data" is taken as the persistent data path.
			int data = Array.IndexOf(args, "--data");
			if (data >= 0)
			{
				Host.PersistentDataPath = args[data + 1];
			}
			// Start builds the main menu scene, which adds the LocalSettings component, so
			// LocalSettings.Instance is only read after this call.
			Commands.Start();
			LocalSettings.Instance.ShowFastAiFight = args.Contains("--fast-ai");

			string line;
			// Runs until the game asks to quit or standard input ends, when ReadLine returns null.
			while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
			{
				// With piped input the command is echoed, so the transcript shows each command
				// above its output.
				if (Console.IsInputRedirected)
				{
					Console.WriteLine("> " + line);
				}
				// A failing command, such as one with a missing or malformed number, prints its
				// exception and the loop goes on with the next line.
				try
				{
					Console.Write(Commands.Run(line));
				}
				catch (Exception e)
				{
					Console.WriteLine(e);
				}
			}
		}
	}

	/// <summary>
	/// The commands: each works the stand-in's host hooks as a player would work mouse, keys and pad,
	/// then runs a few frames so the game reacts. Run returns what the command prints.
	/// </summary>
	public static class Commands
	{
		/// <summary>
		/// One simulated frame is 1/30 s, so "wait 1" runs Math.Round(1 / 0.0333) = 30 frames.
		/// </summary>
		public const float Step = 1f / 30f;
		/// <summary>
		/// Five frames, about 0.17 s, let the game react before the command's output is returned.
		/// </summary>
		public const int FramesAfterCommand = 5;

		/// <summary>
		/// The last object pointed at, so that it gets a pointer exit before the next one gets an
		/// enter.
		/// </summary>
		private static GameObject pointed;

		/// <summary>
		/// Registers the scenes and shows the main menu.
		/// </summary>
		public static void Start()
		{
			Scenes.Register();
			Host.LoadScene("mainmenu");
			Frames(FramesAfterCommand);
		}

		public static void Frames(int count)
		{
			// Stops early once a quit is requested, even within a long wait.
			for (int i = 0; i < count && !Host.QuitRequested; i++)
			{
				Host.Frame(Step);
			}
		}

		public static string Run(string line)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				return string.Empty;
			}
			// Everything after the command word with its inner spaces kept: "press Save Map" gives
			// "Save Map".
			string rest = line.Trim().Substring(words[0].Length).Trim();
			string result = string.Empty;
			switch (words[0].ToLowerInvariant())
			{
				case "click":
					result = Click(int.Parse(words[1]), int.Parse(words[2]));
					break;
				case "press":
					result = Press(rest);
					break;
				case "point":
					result = Point(rest);
					break;
				case "slide":
					// Sliders are found by their object name, trimmed and ignoring case, not by a
					// label.
					Slider slider = Active<Slider>().FirstOrDefault(s => Same(s.name, words[1]));
					if (slider == null)
					{
						return "no slider " + words[1] + "\n";
					}
					slider.value = Number(words[2]);
					break;
				case "type":
					// Only the first active input field is ever typed into.
					TMP_InputField field = Active<TMP_InputField>().FirstOrDefault();
					if (field == null)
					{
						return "no input field\n";
					}
					field.text = rest;
					// Setting text does not raise onEndEdit, so it is invoked by hand, as a
					// finished edit would; the level name listener hangs on it.
					field.onEndEdit.Invoke(rest);
					break;
				case "scroll":
					Host.SetAxis("Mouse ScrollWheel", Number(words[1]));
					break;
				case "drag":
					// "right" is mouse button 1; any other word gives button 2.
					int button = words[1] == "right" ? 1 : 2;
					Host.SetMouseButton(button, true, true);
					Host.SetAxis("Mouse X", Number(words[2]));
					Host.SetAxis("Mouse Y", Number(words[3]));
					// One frame with the button held and the mouse moved, then the button is
					// released.
					Host.Frame(Step);
					Host.SetMouseButton(button, false, false);
					break;
				case "stick":
					// InputManager steps the marker only when the stick's magnitude is above 0.5.
					InControl.InputManager.ActiveDevice.LeftStick.X = Number(words[1]);
					InControl.InputManager.ActiveDevice.LeftStick.Y = Number(words[2]);
					Host.Frame(Step);
					InControl.InputManager.ActiveDevice.LeftStick.X = 0f;
					InControl.InputManager.ActiveDevice.LeftStick.Y = 0f;
					// One frame more than the marker's 0.2 s pause, so that the next push steps too.
					Host.Frame(Step);
					break;
				case "pad":
					// WasPressed is set for the one frame, as InputManager acts on WasPressed, not
					// IsPressed.
					InControl.InputManager.ActiveDevice.Action1.IsPressed = true;
					InControl.InputManager.ActiveDevice.Action1.WasPressed = true;
					Host.Frame(Step);
					InControl.InputManager.ActiveDevice.Action1.IsPressed = false;
					break;
				case "wait":
					// Seconds to frames: "wait 0.5" runs Math.Round(0.5 / 0.0333) = 15 frames.
					Frames((int)Math.Round(Number(words[1]) / Step));
					break;
				case "screen":
					// Screen, quit and unknown commands return before the trailing frames, so the
					// game does not advance.
					return Screen();
				case "quit":
					Application.Quit();
					return string.Empty;
				default:
					return "unknown command " + words[0] + "\n";
			}
			// Every other handled command, including a bad slide or type target, which returns
			// above, is followed by these frames only on success.
			Frames(FramesAfterCommand);
			return result;
		}

		/// <summary>
		/// Points the mouse at the cell with offset coordinates x, z and left-clicks it.
		/// </summary>
		private static string Click(int x, int z)
		{
			// No cell while no stage is loaded, as in the main menu.
			Cell cell = StageManager.Instance == null ? null : StageManager.Instance.hexGrid.GetCells().FirstOrDefault(c => Offset(c) == (x, z));
			if (cell == null)
			{
				return "no cell " + x + " " + z + "\n";
			}
			// The pointer must not be over UI, or InputManager ignores the mouse on the board.
			Host.PointerOverUi = false;
			Host.MousePosition = Camera.main.WorldToScreenPoint(cell.transform.position);
			// A frame with the mouse moved first lets InputManager hover the cell before the
			// button goes down in the next frame.
			Host.Frame(Step);
			Host.SetMouseButton(0, true, true);
			Host.Frame(Step);
			Host.SetMouseButton(0, false, false);
			return string.Empty;
		}

		private static string Press(string label)
		{
			// Only interactable buttons and toggles can be pressed.
			GameObject target = Find(label, s => s.interactable && (s is Button || s is Toggle));
			if (target == null)
			{
				return "no button " + label + "\n";
			}
			Toggle toggle = target.GetComponent<Toggle>();
			if (toggle != null)
			{
				// Setting isOn raises the toggle's onValueChanged, as a click would.
				toggle.isOn = !toggle.isOn;
			}
			else
			{
				target.GetComponent<Button>().onClick.Invoke();
			}
			return string.Empty;
		}

		private static string Point(string label)
		{
			// Any selectable can be pointed at, interactable or not, to show its hover.
			GameObject target = Find(label, s => true);
			if (target == null)
			{
				return "no button " + label + "\n";
			}
			// Pointing at the same object again sends only another enter.
			if (pointed != null && pointed != target)
			{
				Host.PointerExit(pointed);
			}
			pointed = target;
			Host.PointerEnter(target);
			return string.Empty;
		}

		/// <summary>
		/// The plain stand-in for the picture: the active UI, then each cell with a building or unit.
		/// </summary>
		private static string Screen()
		{
			StringBuilder text = new StringBuilder();
			foreach (GameObject go in Host.RootObjects.Where(r => r.activeSelf))
			{
				Describe(go, text);
			}
			if (StageManager.Instance != null)
			{
				// Cells are listed by row, then by column.
				foreach (Cell cell in StageManager.Instance.hexGrid.GetCells().Where(c => c.HasBuilding() || c.HasUnit()).OrderBy(c => Offset(c).Item2).ThenBy(c => Offset(c).Item1))
				{
					text.Append(Offset(cell) + " " + cell.CellType.GetName());
					if (cell.HasBuilding())
					{
						text.Append(": " + cell.GetBuilding().GetBuildingType().GetName() + " " + TeamName(cell.GetBuilding().GetTeam()));
					}
					// Walks the unit on the cell and then each passenger, so a carried unit is
					// written after its carrier as "carrying ...".
					for (var unit = cell.GetUnit(); unit != null; unit = unit.HasPassenger() ? unit.GetPassenger() : null)
					{
						text.Append(unit == cell.GetUnit() ? ", unit " : " carrying ");
						text.Append(unit.GetUnitType().GetName() + " " + TeamName(unit.GetTeam()) + " " + unit.GetEnergy() + (unit.IsActive() ? " active" : string.Empty));
					}
					text.AppendLine();
				}
			}
			return text.ToString();
		}

		/// <summary>
		/// Writes the UI widgets and texts of an active object and its active children.
		/// </summary>
		private static void Describe(GameObject go, StringBuilder text)
		{
			// A button writes all its labels on one line and its children are not described again.
			if (go.GetComponent<Button>() is Button button)
			{
				text.AppendLine("[" + string.Join(" | ", Labels(go)) + "]" + (button.interactable ? string.Empty : " (disabled)"));
				return;
			}
			if (go.GetComponent<Toggle>() is Toggle toggle)
			{
				text.AppendLine((toggle.isOn ? "[x] " : "[ ] ") + string.Join(" | ", Labels(go)));
				return;
			}
			if (go.GetComponent<Slider>() is Slider slider)
			{
				text.AppendLine(go.name + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
				return;
			}
			if (go.GetComponent<TMP_InputField>() is TMP_InputField field)
			{
				text.AppendLine(go.name + ": \"" + field.text + "\"");
				return;
			}
			// A TextMeshPro text is used before a legacy Text on the same object.
			string own = go.GetComponent<TMP_Text>()?.text ?? go.GetComponent<Text>()?.text;
			if (!string.IsNullOrWhiteSpace(own))
			{
				text.AppendLine(own.Trim());
			}
			foreach (Transform child in go.transform)
			{
				// Inactive children and everything below them are skipped.
				if (child.gameObject.activeSelf)
				{
					Describe(child.gameObject, text);
				}
			}
		}

		/// <summary>
		/// The first active widget with that label, else the first whose label starts with it (a save
		/// entry's label goes on with its date).
		/// </summary>
		private static GameObject Find(string label, Func<Selectable, bool> usable)
		{
			List<Selectable> widgets = Active<Selectable>().Where(usable).ToList();
			// An exact label match wins over a prefix match, even from a widget that comes later.
			Selectable found = widgets.FirstOrDefault(s => Labels(s.gameObject).Any(l => Same(l, label)))
				?? widgets.FirstOrDefault(s => Labels(s.gameObject).Any(l => l.StartsWith(label.Trim(), StringComparison.OrdinalIgnoreCase)));
			return found == null ? null : found.gameObject;
		}

		private static IEnumerable<T> Active<T>()
		{
			// GetComponentsInChildren leaves out inactive objects, so nothing under the inactive
			// prefab holder is ever found.
			return Host.RootObjects.Where(r => r.activeSelf).SelectMany(r => r.GetComponentsInChildren<T>());
		}

		private static IEnumerable<string> Labels(GameObject go)
		{
			// Labels come from active texts in the object and its children; blank ones are
			// dropped.
			return go.GetComponentsInChildren<TMP_Text>().Select(t => t.text)
				.Concat(go.GetComponentsInChildren<Text>().Select(t => t.text))
				.Where(t => !string.IsNullOrWhiteSpace(t));
		}

		private static (int, int) Offset(Cell cell)
		{
			Vector2 offset = HexCoordinates.ToOffsetCoordinates(cell.HexCoordinates.X, cell.HexCoordinates.Z);
			// Offset coordinates are rounded to whole numbers so they compare with the typed x and
			// z.
			return (Mathf.RoundToInt(offset.x), Mathf.RoundToInt(offset.y));
		}

		private static string TeamName(Team team)
		{
			// A neutral team is written as "Neutral" rather than by its team type's name.
			return team.GetTeamTypeId() == TeamTypeId.Neutral ? "Neutral" : team.GetTeamType().GetName();
		}

		private static bool Same(string a, string b)
		{
			// Labels compare trimmed and ignoring case.
			return string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
		}

		private static float Number(string word)
		{
			// Invariant culture, so "0.5" parses the same on any system locale.
			return float.Parse(word, CultureInfo.InvariantCulture);
		}
	}
}
