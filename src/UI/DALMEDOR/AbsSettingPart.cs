/*
 * Binds the music, sound and notification toggles of a settings dialog page to the BFSetting
 * values. Initiate finds the toggles under panelTrans and wires handlers that store each new
 * value, apply audio changes through SoundManager and log the action; Show copies the stored
 * values back onto the toggles whenever the page opens.
 */
using jalriNor.Unity.GameObjects;
using yX.Cs;

namespace UI.DALMEDOR
{
	/// <summary>
	/// Abs dialog setting.
	/// </summary>
	public abstract class AbsSettingPart : brinenor.ui.AbsDialogPage
	{
		protected UIToggle music;
		protected UIToggle sound;
		protected UIToggle notif;

		/// <summary>
		/// Passed as the second argument of every Setting_Action call.
		/// </summary>
		protected abstract string flurryFrom { get; }

		protected AbsSettingPart(brinenor.ui.UILife life, string prefabName)
			: base(life, prefabName)
		{
		}

		protected override void Initiate()
		{
			music = panelTrans.FindComponent<UIToggle> ("setting_music/setting_fangkuai");
			sound = panelTrans.FindComponent<UIToggle> ("setting_sound/setting_fangkuai");
			notif = panelTrans.FindComponent<UIToggle> ("setting_notifi/setting_fangkuai");

			// AddWithClear empties the handler list first, so only this handler stays on each
			// toggle. UIToggle.current is the toggle raising the change.
			EventDelegate.AddWithClear (music.onChange, ()=> {
				BFSetting.ToggleMusic = UIToggle.current.value;
				SoundManager.Instance.SettingBgm (BFSetting.ToggleMusic);
				Singleton<FlurryLogger>.Instance.Setting_Action ("ToggleMusic", flurryFrom);
			});
			EventDelegate.AddWithClear (sound.onChange, ()=> {
				BFSetting.ToggleSfx = UIToggle.current.value;
				Singleton<FlurryLogger>.Instance.Setting_Action ("ToggleSound", flurryFrom);
				SoundManager.Instance.SettingSfx (BFSetting.ToggleSfx);
			});
			EventDelegate.AddWithClear (notif.onChange, ()=> {
				BFSetting.ToggleNotification = UIToggle.current.value;
				Singleton<FlurryLogger>.Instance.Setting_Action ("ToggleNotification", flurryFrom);
			});
		}

		/// <summary>
		/// Relies on Initiate having already set the three toggle fields.
		/// </summary>
		public override void Show(params object[] parms)
		{
			base.Show (parms);
			music.value = BFSetting.ToggleMusic;
			sound.value = BFSetting.ToggleSfx;
			notif.value = BFSetting.ToggleNotification;
		}

	}
}
