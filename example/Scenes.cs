using System.Linq;
using Assets.Scripts.Data;
using Assets.Scripts.UserInterface.MainMenu;
using Assets.Scripts.UserInterface.Panels;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Warlord.Buildings;
using Warlord.Cells;
using Warlord.Control;
using Warlord.Hex;
using Warlord.Stage;
using Warlord.Teams;
using Warlord.Units;
using Warlord.UserInterface;
using Warlord.UserInterface.Panels;
using Warlord.Utils;

namespace Example
{
	/// <summary>
	/// Builds the game's two scenes in code, as the engine would load them from its scene files.
	/// Prefabs live under an inactive holder, out of the scene's play.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Each name gets an AudioSource child of that name under the SoundManager object.
		/// </summary>
		private static readonly string[] SoundNames =
		{
			"NextRound", "OpenActionMenu", "TransportPickup", "CaptureLost", "CaptureWin", "Capture", "MergeUnits",
			"BuyUnitClick", "ClickOnCell", "MoveToClick", "FlakShot", "RocketStart", "ExplosionBig", "MachineGun",
			"BazookaStart", "BazookaExplosion", "EnergyIncrease", "action button hover", "TutorialNextStep"
		};

		/// <summary>
		/// Set anew by Begin for every scene built.
		/// </summary>
		private static Transform prefabs;
		private static Shader shader;
		private static Sprite icon;

		public static void Register()
		{
			Host.RegisterScene("mainmenu", MainMenu);
			Host.RegisterScene("playground", Playground);
		}

		private static void MainMenu()
		{
			// Begin comes first: the prefab holder, shader and icon are used by every later step.
			Begin();
			new GameObject("GlobalSettings").AddComponent<GlobalSettings>();
			new GameObject("LocalSettings").AddComponent<LocalSettings>();
			new GameObject("EventSystem").AddComponent<EventSystem>();
			Transform canvas = Canvas("Canvas");

			// The settings panel starts hidden.
			SettingsManager settings = Ui("Settings", canvas, false).AddComponent<SettingsManager>();
			settings.AudioMixer = new AudioMixer();
			settings.TestSfx = Ui("TestSfx", settings.transform).AddComponent<AudioSource>();
			settings.DisableAnimationsToggle = Ui("DisableAnimations", settings.transform).AddComponent<Toggle>();
			Tmp("Text", settings.DisableAnimationsToggle.transform, "Disable Animations");
			settings.DisableAnimationsToggle.onValueChanged.AddListener(settings.DisableAnimations);
			settings.MusicVolumeSlider = Ui("MusicVolume", settings.transform).AddComponent<Slider>();
			settings.MusicVolumeSlider.onValueChanged.AddListener(settings.SetMusicVolume);
			settings.SfxVolumeSlider = Ui("SfxVolume", settings.transform).AddComponent<Slider>();
			settings.SfxVolumeSlider.onValueChanged.AddListener(settings.SetSfxVolume);

			MainMenuManager menu = Ui("MainMenu", canvas).AddComponent<MainMenuManager>();
			menu.SettingsManager = settings;
			menu.ButtonContainer = Ui("Buttons", menu.transform).transform;
			menu.MapPreviewImage = Ui("MapPreview", canvas, false).AddComponent<Image>();
			// The button prefab lives under the inactive holder, so it neither runs nor shows up
			// on screen.
			menu.ButtonPrefab = Button("Button", prefabs, null);
			menu.ButtonPrefab.gameObject.AddComponent<EventTrigger>();
		}

		private static void Playground()
		{
			Begin();
			GameObject camera = new GameObject("Main Camera");
			// The MainCamera tag is what Camera.main looks for; InputManager and the click command
			// both use it.
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			// Above the south shore of the default island, looking at its middle.
			camera.transform.position = new Vector3(433f, 400f, -50f);
			camera.transform.LookAt(new Vector3(433f, 0f, 375f));
			new GameObject("Cursor3D").AddComponent<Cursor3D>();
			GameObject eventSystem = new GameObject("EventSystem");
			eventSystem.AddComponent<EventSystem>();
			// The InControl input module lets the gamepad drive the UI.
			eventSystem.AddComponent<InControlInputModuleActionAdapter>();

			UiManager ui = PlaygroundUi();

			// The SoundManager and the HexMesh come before the StageManager, whose Start uses them.
			GameObject stage = new GameObject("Stage");
			Warlord.Stage.Assets assets = stage.AddComponent<Warlord.Stage.Assets>();
			assets.Selection = Model("Selection", false).AddComponent<SelectedCellVisualization>();
			assets.SimpleColorShader = shader;
			assets.StreetPrefab = Model("Street", false);
			assets.Infantry = Model("Infantry", true);
			assets.Infantry.AddComponent<Animation>();
			assets.Mech = Model("Mech", true);
			assets.Mech.AddComponent<Animation>();
			assets.Tank = Model("Tank", true);
			assets.Apc = Model("Apc", true);
			assets.AntiAirTank = Model("AntiAirTank", true);
			assets.Rockets = Model("Rockets", true);
			assets.Artillery = Model("Artillery", true);
			assets.Bomber = Model("Bomber", true);
			assets.Fighter = Model("Fighter", true);
			assets.TransportHelicoter = Model("TransportHelicopter", true);
			assets.Battleship = Model("Battleship", true);
			assets.TransportShip = Model("TransportShip", true);
			assets.Trees = Model("Tree", false);
			assets.Factory = Model("Factory", true);
			assets.Hq = Model("Headquarter", true);
			assets.City = Model("City", true);
			assets.Harbor = Model("Harbor", true);
			assets.Airport = Model("Airport", true);

			AssetsParticles particles = stage.AddComponent<AssetsParticles>();
			particles.OneShotNuclear = Particles("OneShotNuclear");
			particles.AttackFlyingRockets = Particles("AttackFlyingRockets");
			particles.AttackFlyingRockets.AddComponent<Light>();
			particles.EnergyIncrease = Particles("EnergyIncrease");
			particles.VehicleMoveDust = Particles("VehicleMoveDust");
			particles.AirplaneMoveDust = Particles("AirplaneMoveDust");
			particles.UnitCanBeMovedEffect = Particles("UnitCanBeMovedEffect");
			particles.MediumExplosion = Particles("MediumExplosion");
			particles.BazookaSmokeEffect = Particles("BazookaSmokeEffect");

			stage.AddComponent<Weather>();
			HexGrid hexGrid = stage.AddComponent<HexGrid>();
			Go("HexMesh", stage.transform).AddComponent<HexMesh>().TerrainMaterial = new Material(shader);
			GameObject sounds = Go("SoundManager", stage.transform);
			// Distinct keeps one AudioSource child per name when unit types share a movement sound
			// or it repeats a listed name.
			foreach (string name in SoundNames.Concat(UnitTypeFactory.GetAllUnitTypesByName().Values.Select(t => t.GetMovementSoundName())).Distinct())
			{
				Go(name, sounds.transform).AddComponent<AudioSource>();
			}
			// Added after its AudioSource children exist.
			sounds.AddComponent<SoundManager>();

			StageManager stageManager = stage.AddComponent<StageManager>();
			// Assigned right after AddComponent, before the StageManager's Start runs.
			stageManager.hexGrid = hexGrid;
			stageManager.uiManager = ui;
		}

		private static UiManager PlaygroundUi()
		{
			Transform canvas = Canvas("Canvas");
			UiManager ui = canvas.gameObject.AddComponent<UiManager>();
			Transform hud = Ui("Hud", canvas).transform;
			ui.LevelName = Tmp("LevelName", hud);
			ui.TeamName = Tmp("TeamName", hud);
			ui.TeamMoney = Tmp("TeamMoney", hud);
			ui.NumDay = Tmp("NumDay", hud);
			ui.MoneyPerDay = Tmp("MoneyPerDay", hud);
			// The next round and tutorial panels start hidden.
			ui.ShowNextRoundText = Tmp("Text", Ui("NextRound", canvas, false).transform);
			ui.TutorialText = Tmp("Text", Ui("Tutorial", canvas, false).transform);

			ui.buyUnitPanel = Ui("BuyUnitPanel", canvas, false).AddComponent<BuyUnitPanel>();
			ui.buyUnitPanel.BuyUnitButtonPrefab = Button("BuyUnitButton", ui.buyUnitPanel.transform, null);
			ui.buyUnitPanel.BuyUnitButtonPrefab.gameObject.AddComponent<EventTrigger>();
			Tmp("Price", ui.buyUnitPanel.BuyUnitButtonPrefab.transform);
			Ui("Image", ui.buyUnitPanel.BuyUnitButtonPrefab.transform).AddComponent<Image>();
			BuyUnitDataPanel dataPanel = Ui("BuyUnitDataPanel", canvas, false).AddComponent<BuyUnitDataPanel>();
			dataPanel.UnitImage = Ui("UnitImage", dataPanel.transform).AddComponent<Image>();
			dataPanel.GoodAgainstPanel = Ui("GoodAgainst", dataPanel.transform);
			dataPanel.NeutralPanel = Ui("Neutral", dataPanel.transform);
			dataPanel.WeakAgainstPanel = Ui("WeakAgainst", dataPanel.transform);
			dataPanel.TransportPanel = Ui("Transport", dataPanel.transform);
			ui.buyUnitPanel.BuyUnitDataPanel = dataPanel;

			// Always active: it shows and clears its buttons itself.
			ui.chooseActionPanel = Ui("ChooseActionPanel", canvas).AddComponent<ChooseActionPanel>();
			ui.chooseActionPanel.ButtonPrefab = Button("ActionButton", ui.chooseActionPanel.transform, null);
			// The action button prefab is inactive under an always active panel, so it is neither
			// shown nor matched by a press.
			ui.chooseActionPanel.ButtonPrefab.gameObject.SetActive(false);
			Ui("Image", ui.chooseActionPanel.ButtonPrefab.transform).AddComponent<Image>();
			// The hover sound's behaviour is internal to the game's assembly; a scene adds it by type.
			ui.chooseActionPanel.ButtonPrefab.gameObject.AddComponent(typeof(UiManager).Assembly.GetType("Assets.Scripts.UserInterface.PlaySoundOnPointerEnter"));

			ui.saveGamePanel = Ui("SaveGamePanel", canvas, false).AddComponent<SaveGamePanel>();
			ui.saveGamePanel.EntryPrefab = Entry(ui.saveGamePanel.transform);
			ui.loadGamePanel = Ui("LoadGamePanel", canvas, false).AddComponent<LoadGamePanel>();
			ui.loadGamePanel.EntryPrefab = Entry(ui.loadGamePanel.transform);

			ui.ChooseAiValidationPanel = Ui("ChooseAiValidationPanel", canvas, false).AddComponent<ChooseAiValidationPanel>();
			// Prefabs under the inactive holder run no code until they are copied.
			ui.ChooseAiValidationPanel.togglePrefab = Ui("Toggle", prefabs).AddComponent<Toggle>();
			Ui("Label", ui.ChooseAiValidationPanel.togglePrefab.transform).AddComponent<Text>();

			// The labels' parent sits directly under the canvas, whose size centres their positions.
			ui.UnitLabelManager = Ui("UnitLabels", canvas).AddComponent<UnitLabelManager>();
			ui.UnitLabelManager.UnitEnergyLabelPrefab = Label<UnitLabel>("EnergyLabel");
			ui.UnitLabelManager.UnitDamageLabelPrefab = Label<UnitLabel>("DamageLabel");
			ui.UnitLabelManager.TransportationLabelPrefab = Label<TransportationLabel>("TransportationLabel");
			Ui("Image", ui.UnitLabelManager.TransportationLabelPrefab.transform).AddComponent<Image>();
			ui.UnitLabelManager.CaptureLabelPrefab = Label<CaptureLabel>("CaptureLabel");
			// A separate canvas carries the cell labels.
			ui.CellLabelCanvas = Canvas("CellLabelCanvas").GetComponent<Canvas>();
			ui.CellLabelPrefab = Ui("CellLabel", prefabs).AddComponent<Text>();

			Editor(canvas, ui);
			return ui;
		}

		/// <summary>
		/// The map editor and turn tools; outside the development build the panel switches itself off.
		/// </summary>
		private static void Editor(Transform canvas, UiManager ui)
		{
			Transform editor = Ui("EditorPanel", canvas).transform;
			// This component switches the panel off outside the development build.
			editor.gameObject.AddComponent<DeactivateMonobehaviourIfDevEnvironment>();

			Transform terrain = Group(editor, "Terrain");
			for (int i = 0; i < CellTypeFactory.CellTypes.Count; i++)
			{
				// Each button's closure keeps its own copy of the index rather than the loop's
				// last value.
				int id = i;
				Button(CellTypeFactory.CellTypes[i].GetName(), terrain, () => ui.ActivateEditTerrainState(id));
			}
			Button("Street", terrain, ui.ActivateEditStreetState);

			Transform buildings = Group(editor, "Buildings");
			for (int i = 0; i < BuildingTypeFactory.BuildingTypes.Count; i++)
			{
				int id = i;
				Button(BuildingTypeFactory.BuildingTypes[i].GetName(), buildings, () => ui.ActivateEditBuildingState(id));
			}
			// -1 stands for no building.
			Button("No Building", buildings, () => ui.ActivateEditBuildingState(-1));

			Transform team = Group(editor, "Team");
			// -1 is the neutral team; the two playing teams are 0 and 1.
			Button("Neutral", team, () => ui.SetTeamId(-1));
			foreach (int id in new[] { 0, 1 })
			{
				Button(TeamTypeFactory.GetById(id).GetName(), team, () => ui.SetTeamId(id));
			}

			Transform pencil = Group(editor, "Pencil");
			foreach (int size in new[] { 0, 1, 2, 3 })
			{
				Button("Pencil " + size, pencil, () => ui.SetPencilSize(size));
			}

			ui.LevelNameInputField = Ui("LevelNameInput", editor).AddComponent<TMP_InputField>();
			// The type command reaches SetLevelName through this listener.
			ui.LevelNameInputField.onEndEdit.AddListener(ui.SetLevelName);
			Button("Save Map", editor, ui.SaveMap);
			Button("Construction Off", editor, () => ui.TurnOffConstructionMode(true));
			Button("Finish Turn", editor, ui.FinishTurn);
			Button("AI Testing", editor, ui.AiTesting);
			Button("AI Process", editor, ui.AiProcess);
		}

		/// <summary>
		/// A button that opens its panel of tools and closes the other groups' panels.
		/// </summary>
		private static Transform Group(Transform editor, string name)
		{
			// Declared before the button so its click handler can reach the tools panel created
			// just after; it is only read on a click.
			ActionButtonHandler handler = null;
			Button(name, editor, () =>
			{
				handler.gameObject.SetActive(true);
				handler.CloseAllActionButtons();
			});
			// The tools panel starts hidden and the group's tool buttons go into it.
			handler = Ui(name + "Tools", editor, false).AddComponent<ActionButtonHandler>();
			return handler.transform;
		}

		private static void Begin()
		{
			GameObject holder = new GameObject("Prefabs");
			// Inactive, so its children run no Awake or Update; copies taken from them are what
			// the game uses.
			holder.SetActive(false);
			prefabs = holder.transform;
			shader = Shader.Find("Standard");
			// A 1 by 1 sprite shared as every model's icon.
			icon = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
		}

		private static GameObject Go(string name, Transform parent)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent, false);
			return go;
		}

		private static GameObject Ui(string name, Transform parent, bool active = true)
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			go.transform.SetParent(parent, false);
			// Inactive objects are skipped by the commands and by the screen text.
			go.SetActive(active);
			return go;
		}

		private static Transform Canvas(string name)
		{
			// The canvas is sized to the screen.
			GameObject go = new GameObject(name, typeof(RectTransform));
			go.AddComponent<Canvas>();
			((RectTransform)go.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
			return go.transform;
		}

		private static TextMeshProUGUI Tmp(string name, Transform parent, string text = "")
		{
			TextMeshProUGUI tmp = Ui(name, parent).AddComponent<TextMeshProUGUI>();
			tmp.text = text;
			return tmp;
		}

		private static Button Button(string label, Transform parent, UnityAction onClick)
		{
			Button button = Ui(label, parent).AddComponent<Button>();
			// The label is both the object name and its visible text, which press and point match.
			Tmp("Text", button.transform, label);
			if (onClick != null)
			{
				button.onClick.AddListener(onClick);
			}
			return button;
		}

		/// <summary>
		/// A save slot or save file entry: a button showing its screenshot and three texts.
		/// </summary>
		private static GameObject Entry(Transform panel)
		{
			// The entry is a button whose texts hold the description, day and level name.
			GameObject entry = Ui("Entry", panel);
			entry.AddComponent<Image>();
			entry.AddComponent<Button>();
			Tmp("Description", entry.transform);
			Tmp("NumDay", entry.transform);
			Tmp("LevelName", entry.transform);
			return entry;
		}

		private static T Label<T>(string name) where T : Component
		{
			T label = Ui(name, prefabs).AddComponent<T>();
			Tmp("Text", label.transform);
			return label;
		}

		/// <summary>
		/// A blank model; a team-coloured one carries the materials and icon of UnitModelData.
		/// </summary>
		private static GameObject Model(string name, bool teamColoured)
		{
			GameObject model = Go(name, prefabs);
			model.AddComponent<MeshFilter>();
			// Every model gets a plain material from the shared shader.
			model.AddComponent<MeshRenderer>().material = new Material(shader);
			if (teamColoured)
			{
				UnitModelData data = model.AddComponent<UnitModelData>();
				data.RedMaterial = new Material(shader) { color = Color.red };
				data.BlueMaterial = new Material(shader) { color = Color.blue };
				data.NeutralMaterial = new Material(shader) { color = Color.grey };
				data.Icon = icon;
			}
			return model;
		}

		private static GameObject Particles(string name)
		{
			GameObject particles = Go(name, prefabs);
			particles.AddComponent<ParticleSystem>();
			return particles;
		}
	}
}
