/*
 * Creates one looping AudioSource on this object, the first time Run is called. Run restarts it,
 * End stops it, and Update keeps its mute state in step with the setting.
 */
using UnityEngine;
using jalriNor.Unity;

namespace Manager
{
    /// <summary>
    /// 比赛中观众的环境声：开打后循环播放欢呼，比赛结束停止；跟随音效开关
    /// </summary>
    public class EnviromentSound : SingletonScript<EnviromentSound>
    {
        private AudioSource source;

        public void Run()
        {
            // The source is built once and reused, so repeated Run calls restart the same clip
            // instead of stacking new sources.
            if (source == null)
            {
                source = gameObject.AddComponent<AudioSource>();
                source.loop = true;
                source.clip = SoundManager.Instance.GetAudio(R.Sound.fx_cheer);
            }
            source.mute = !BFSetting.ToggleSfx;
            source.Play();
        }

        public void End()
        {
            if (source != null)
            {
                source.Stop();
            }
        }

        void Update()
        {
            if (source != null)
            {
                // Read every frame so that a settings change mutes or unmutes the sound at once.
                source.mute = !BFSetting.ToggleSfx;
            }
        }
    }
}
