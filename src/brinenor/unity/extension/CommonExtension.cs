/*
 * Extension helpers that build a Color from 0–255 channels, switch a camera and its GameObject on,
 * and add an end-of-clip animation event to a named clip.
 */
using UnityEngine;

namespace brinenor.unity.extension
{
    /// <summary>
    /// 扩展方法
    /// </summary>
    public static class CommonExtension
    {
        public static Color NewColor(this Color color, int r, int g, int b, int a = 255)
        {
            // The receiver is ignored and each channel is divided by 255, so (255, 128, 0) gives
            // (1, about 0.502, 0, 1).
            return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
        }

        public static void Active2EnableCamera(this Camera camera)
        {
            camera.gameObject.SetActive(true);
            camera.enabled = true;
        }

        /// <summary>
        /// 为某动作添加一个方法
        /// </summary>
        /// <param name="animator">动画组件</param>
        /// <param name="clipName">动画名字</param>
        /// <param name="funcName">方法名字</param>
        public static void AddFuction(this Animator animator,string clipName,string funcName)
        {
            AnimatorOverrideController overrideController = new AnimatorOverrideController();
            overrideController.runtimeAnimatorController = animator.runtimeAnimatorController;
            AnimationClipPair[] clips = overrideController.clips;
            foreach (var clip in clips)
            {
                // Every pair whose original clip has this name gets an event.
                if(clip.originalClip.name==clipName){
                    AnimationEvent evt = new AnimationEvent();
                    // Setting the event time to the clip's length makes funcName fire as the clip
                    // ends.
                    evt.time = clip.originalClip.length;
                    evt.functionName = funcName;
                    clip.originalClip.AddEvent(evt);
                }
            }
		}
    }
}
