/*
 * Extension methods that drive NGUI tweens on anchors, stretches, scales, sliders, widgets and
 * panels. The tween methods get or reuse the tween component on the target's GameObject, reset it
 * to its start and run it. Finish handlers go through EventDelegate.AddWithClear, which drops any
 * handlers an earlier call left on the same reused component. Anchor and stretch tweens turn off
 * runOnlyOnce while they run, so the layout component keeps applying the tweened offset or size,
 * and turn it back on when a one-shot tween finishes.
 */
using System;
using UnityEngine;
using jalriNor.Unity.GameObjects;


namespace player.Util.ngui
{
    public static class NguiExtensions
    {
        /// <summary>
        /// Sets how AnchorTween leaves the object after a one-shot tween: None leaves it as it is,
        /// UnActive deactivates it and its children, and Fade fades out its UIWidget if there is
        /// one.
        /// </summary>
        public enum DeActiveType
        {
            None,//没有改变激活状态
            UnActive,
            Fade,
        }

        /**
        * 锚点动画
        * from 开始位置（相对锚点的Position）
        * to 结束位置 （相对锚点的Position）
        * duration 动画时间
        * onFinished 完成后回调
        * DeActiveType : 结束后隐藏方式 开始默认是UnActive或者None
        * */
        public static TweenAnchor AnchorTween(this UIAnchor anchor, Vector2 from, Vector2 to, float duration = 0.8f,
            Action onFinished = null, DeActiveType deActiveType = DeActiveType.UnActive, bool ignoreTimeScale = true,
            UITweener.Style style = UITweener.Style.Once)
        {
            // Keeps the anchor updating so it follows the offset the tween changes, then applies
            // the start offset at once so the first frame does not show the old position.
            anchor.runOnlyOnce = false;
            anchor.relativeOffset = from;
            anchor.enabled = true;
            anchor.RePosition(from);

            // An existing TweenAnchor is reused if one is still on the object; the lines below
            // overwrite all the fields they set.
            TweenAnchor tween = NGUITools.AddMissingComponent<TweenAnchor>(anchor.gameObject);
            tween.useBezier = false;
            tween.from = from;
            tween.to = to;
            tween.ignoreTimeScale = ignoreTimeScale;
            tween.enabled = true;
            tween.tweenFactor = 0;
            tween.style = style;
            tween.duration = duration;



            ///一次性的动画才添加回调
            if (style == UITweener.Style.Once)
            {
                // Loop and PingPong never finish, so only Once gets a handler. The caller's
                // callback runs before the tween is removed and before the object is deactivated
                // or faded.
                EventDelegate.AddWithClear(tween.onFinished, () =>
                {
                    if (onFinished != null)
                    {
                        onFinished();
                    }
                    ///移除动画
                    anchor.gameObject.RemoveComponent<TweenAnchor>();
                    anchor.runOnlyOnce = true;
                    switch (deActiveType)
                    {
                        case DeActiveType.Fade:
                            UIWidget widget = anchor.gameObject.GetComponent<UIWidget>();
                            if (widget != null)
                            {
                                // hideOnFinished is true here, so TweenAlpha's own handler hides
                                // the object and resets alpha to 1 once the half-second fade ends.
                                widget.TweenAlpha(1, 0, 0.5f, UITweener.Style.Once, true);
                            }
                            break;
                        case DeActiveType.UnActive:
                            anchor.gameObject.SetActiveRecursively(false);
                            break;
                        case DeActiveType.None:
                            break;
                    }
                });
            }

            tween.ResetToBeginning();
            tween.Play();
            anchor.gameObject.UIShow();

            return tween;
        }

        /**
            * 缩放
            * from x,y
            * to x,y
            * take time default 1;
            * duration = 1;
            * */
        public static TweenStretch TweenStretchScale(this UIStretch stretch, Vector2 from, Vector2 to,
           float duration = 1, UITweener.Style style = UITweener.Style.Once, bool ignoreTimeScale = true, Action onFinished = null, Action onUpdate = null)
        {
            // Keeps the stretch applying relativeSize while the tween changes it, and resizes to
            // the start size at once.
            stretch.runOnlyOnce = false;
            stretch.enabled = true;
            stretch.Resize(from.x, from.y);
            TweenStretch tween = NGUITools.AddMissingComponent<TweenStretch>(stretch.gameObject);
            tween.enabled = true;
            tween.duration = duration;
            tween.ignoreTimeScale = ignoreTimeScale;
            tween.style = style;
            tween.from = from;
            tween.to = to;
            tween.tweenFactor = 0;
            // onUpdate is assigned rather than added, so it replaces any callback from an earlier
            // call, even with null.
            tween.onUpdate = onUpdate;
            ///一次性的才添加回调
            if (style == UITweener.Style.Once)
            {
                EventDelegate.AddWithClear(tween.onFinished, () =>
                {
                    if (onFinished != null)
                    {
                        onFinished();
                    }
                    stretch.runOnlyOnce = true;
                    // Disabling the tween and clearing the list leave the reused component idle
                    // and free of this handler.
                    tween.enabled = false;
                    tween.onFinished.Clear();
                });
            }
            tween.ResetToBeginning();
            tween.Play();
            return tween;
        }

        public static void AddScaleTween(this GameObject go, float scaleFrom = 1, float scaleTo = 1.05f, float duration = 0.8f,
            UITweener.Style style = UITweener.Style.PingPong, bool ignoreTimeScale = false, Action onFinished = null)
        {
            // An existing UIStretch is set to run only once, so it does not keep resizing the
            // object under the scale tween.
            UIStretch stretch = go.GetComponent<UIStretch>();
            if (stretch != null)
            {
                stretch.runOnlyOnce = true;
            }
            TweenScale tween = NGUITools.AddMissingComponent<TweenScale>(go);
            tween.style = style;
            // Scales are uniform: with the defaults the object goes from (1,1,1) to
            // (1.05,1.05,1.05) and back, because PingPong is the default style.
            tween.from = Vector3.one * scaleFrom;
            tween.to = Vector3.one * scaleTo;
            tween.enabled = true;
            tween.duration = duration;
            tween.ResetToBeginning();
            tween.ease = UITweener.Ease.InBounce;
            // The callback is attached only for Once, because the other styles never finish. The
            // handler clears itself after one run.
            if (onFinished != null && style == UITweener.Style.Once)
            {
                EventDelegate.AddWithClear(tween.onFinished, () =>
                {
                    onFinished();
                    tween.onFinished.Clear();
                });
            }
            tween.Play();

        }

        public static void AddTween(this UISlider slider, float from, float to, float duration, EventDelegate.CallbackF onUpdate = null, Action onFinished = null)
        {
            // Unlike the other tweens, this handler is registered for any style and removes itself
            // after it fires once.
            TweenSliderProgress tween = slider.gameObject.GetComponentOrNew<TweenSliderProgress>();
            tween.from = from;
            tween.to = to;
            tween.duration = duration;
            tween.onUpdate = onUpdate;
            EventDelegate.AddWithClear(tween.onFinished, () =>
            {
                if (onFinished != null)
                {
                    onFinished();
                }
                tween.onFinished.Clear();
            });
            tween.ResetToBeginning();
            tween.Play();
        }

        /// <summary>
        /// 缩放
        /// </summary>
        /// <param name="stretch"></param>
        /// <param name="size"></param>
        public static void Resize(this UIStretch stretch, Vector2 size)
        {
            stretch.Resize(size.x, size.y);
        }

        public static void Resize(this UIStretch stretch, float x, float y)
        {
            // relativeSize is a public field, so its x and y can be written in place before Resize
            // applies them.
            stretch.relativeSize.x = x;
            stretch.relativeSize.y = y;
            stretch.Resize();
        }

        public static void RePosition(this UIAnchor anchor, float x, float y)
        {
            // relativeOffset is written in place in the same way and applied at once by
            // rePosition, without waiting for the anchor's own update.
            anchor.relativeOffset.x = x;
            anchor.relativeOffset.y = y;
            anchor.rePosition();
        }

        public static void RePosition(this UIAnchor anchor, Vector2 pos)
        {
            anchor.relativeOffset.x = pos.x;
            anchor.relativeOffset.y = pos.y;
            anchor.rePosition();
        }

        /// UpWidgetAlpha
        public static void TweenAlpha<T>(this T widget, float from, float to, float duration,
           UITweener.Style style = UITweener.Style.Once, bool hideOnFinished = true) where T : UIWidget
        {
            // Shows the object and sets alpha to from first, so the old alpha never flashes before
            // the tween's first step.
            widget.gameObject.UIShow();
            widget.alpha = from;
            var tween = AddTweenAlpha(widget.gameObject, from, to, duration, style);
            if (hideOnFinished)
            {
                if (style == UITweener.Style.Once)
                {
                    EventDelegate.AddWithClear(tween.onFinished, () =>
                    {
                        // The style is read again at finish time, so a component switched to Loop
                        // or PingPong after this call does not hide. Alpha goes back to 1 after
                        // hiding, so the next show starts opaque.
                        if (tween.style == UITweener.Style.Once)
                        {
                            widget.gameObject.RemoveComponent<TweenAlpha>();
                            widget.alpha = 1;
                            widget.gameObject.UIHide();
                        }
                    });
                }
            }
        }

        private static TweenAlpha AddTweenAlpha(GameObject go, float from, float to, float duration, UITweener.Style style = UITweener.Style.Once)
        {
            // No Play call is made here: the tween runs because it is enabled after being reset to
            // its start.
            var tween = go.GetComponentOrNew<TweenAlpha>();
            tween.from = from;
            tween.to = to;
            tween.duration = duration;

            tween.ResetToBeginning();
            tween.style = style;
            tween.enabled = true;
            return tween;
        }

        public static void TweenPanelAlpha(this UIPanel panel, float from, float to, float duration,
           UITweener.Style style = UITweener.Style.Once, bool hideOnFinished = true)
        {
            // Works like TweenAlpha but for a UIPanel, and does not show the object first.
            panel.alpha = from;
            var tween = AddTweenAlpha(panel.gameObject, from, to, duration, style);
            if (hideOnFinished)
            {
                if (style == UITweener.Style.Once)
                {
                    EventDelegate.AddWithClear(tween.onFinished, () =>
                    {
                        if (tween.style == UITweener.Style.Once)
                        {
                            panel.gameObject.RemoveComponent<TweenAlpha>();
                            panel.alpha = 1;
                            panel.gameObject.UIHide();
                        }
                    });
                }
            }
        }

        public static UIWidget SliderSetForeground(this UISlider slider, Transform fore)
        {
            // GetComponent gives null when fore has no UIWidget, and that null is stored and
            // returned.
            slider.foregroundWidget = fore.GetComponent<UIWidget>();
            return slider.foregroundWidget;
        }

        public static UIWidget SliderSetForeground(this UISlider slider, GameObject fore)
        {
            // The GameObject overloads only pass the Transform on to the Transform versions.
            return slider.SliderSetForeground(fore.transform);
        }

        public static UIWidget SliderSetBackground(this UISlider slider, Transform back)
        {
            slider.backgroundWidget = back.GetComponent<UIWidget>();
            return slider.backgroundWidget;
        }

        public static UIWidget SliderSetBackground(this UISlider slider, GameObject back)
        {
            return slider.SliderSetBackground(back.transform);
        }
    }
}
