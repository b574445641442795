/*
 * Connects the settings controls to GlobalSettings. Initialize loads the stored values, copies
 * them onto the toggle and sliders, and applies the volumes to the mixer. Each change handler
 * writes its value to GlobalSettings, saves all settings, and for volume changes updates the mixer
 * again.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Warlord.Stage;

namespace Assets.Scripts.UserInterface.MainMenu
{
	public class SettingsManager : MonoBehaviour
	{
		public AudioMixer AudioMixer;
		public AudioSource TestSfx;
		public Toggle DisableAnimationsToggle;
		public Slider MusicVolumeSlider;
		public Slider SfxVolumeSlider;

		public SettingsManager()
		{
		}
		public void Initialize()
		{
			SettingsManagerIo.LoadSettings();
			DisableAnimationsToggle.isOn = GlobalSettings.Instance.DisabledAnimations;
			MusicVolumeSlider.value = GlobalSettings.Instance.MusicVolume;
			SfxVolumeSlider.value = GlobalSettings.Instance.SfxVolume;
			UpdateMixer();
		}
		public void DisableAnimations(bool isOn)
		{
			GlobalSettings.Instance.DisabledAnimations = isOn;
			SaveSettings();
		}
		public void SetMusicVolume(float value)
		{
			GlobalSettings.Instance.MusicVolume = value;
			SaveSettings();
			UpdateMixer();
		}
		public void SetSfxVolume(float value)
		{
			GlobalSettings.Instance.SfxVolume = value;
			SaveSettings();
			UpdateMixer();
			// Plays the test clip after the mixer change, so it is heard at the new effects level.
			TestSfx.Play();
		}
		private void UpdateMixer()
		{
			AudioMixer.SetFloat("MusicVol", LerpVolume(GlobalSettings.Instance.MusicVolume));
			AudioMixer.SetFloat("SfxVol", LerpVolume(GlobalSettings.Instance.SfxVolume));
		}
		/// <summary>
		/// Maps a 0..1 slider value to -80..0 dB along a sine curve. For example, 0.5 gives
		/// sin(π/4) ≈ 0.707 and so ≈ -23.4 dB; 0 gives -80 and 1 gives 0. Mathf.Lerp clamps its
		/// factor to 0..1.
		/// </summary>
		private float LerpVolume(float vol)
		{
			return Mathf.Lerp(-80f, 0f, Mathf.Sin(vol * Mathf.PI * 0.5f));
		}
		private void SaveSettings()
		{
			SettingsManagerIo.SaveSettings();
		}
	}
}
