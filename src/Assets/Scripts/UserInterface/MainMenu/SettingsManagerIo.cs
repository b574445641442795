/*
 * Stores the three GlobalSettings values in config.ini under Unity's persistent data path. To
 * save, it copies them into a serializable SettingsData and writes that through GameFileIo. To
 * load, it reads a SettingsData back and copies its fields onto GlobalSettings.
 */
using System;
using UnityEngine;
using Warlord.Stage;
using Warlord.Utils;

namespace Assets.Scripts.UserInterface.MainMenu
{
	public static class SettingsManagerIo
	{

		[System.Serializable]
		public class SettingsData
		{
			public bool DisableAnimations;
			public float MusicVolume;
			public float SfxVolume;
		}

		/// <summary>
		/// Built once, when the class is first used.
		/// </summary>
		private static readonly System.String PATH = UnityEngine.Application.persistentDataPath + "/" + "config.ini";

        public static void SaveSettings()
        {
            SettingsData data = new SettingsData
            {
                DisableAnimations = GlobalSettings.Instance.DisabledAnimations,
                MusicVolume = GlobalSettings.Instance.MusicVolume,
                SfxVolume = GlobalSettings.Instance.SfxVolume
            };
            GameFileIo.WriteToBinaryFile(PATH, data, false);
        }
		public static void LoadSettings()
		{
			// Any exception, such as one from a missing file, is swallowed. Because the read
			// happens before any assignment, a failed read leaves GlobalSettings unchanged.
			try
			{
				SettingsData data = GameFileIo.ReadFromBinaryFile<SettingsData>(PATH);
				GlobalSettings.Instance.DisabledAnimations = data.DisableAnimations;
				GlobalSettings.Instance.MusicVolume = data.MusicVolume;
				GlobalSettings.Instance.SfxVolume = data.SfxVolume;
			}
			catch (System.Exception)
			{
			}
		}
	}
}
