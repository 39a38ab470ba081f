/*
 * Cycles through a fixed set of anchored items for floating text. Each Pop takes the next item in
 * round-robin order and tweens its anchor between two points over a duration. PopText first sets
 * that same item's label text, then pops it with the stored from, to and duration.
 */
using UnityEngine;

namespace player.Util.ngui
{
    /// <summary>
    /// 一组轮流使用的飘字：每次取下一个，从from飘到to，结束后隐藏
    /// </summary>
    public class PopupLabelManager
    {
        private Vector2 from;
        private Vector2 to;
        private float duration;
        private UIAnchor[] items;
        /// <summary>
        /// The index of the item the next pop uses; it wraps, so with three items the order is 0,
        /// 1, 2, 0.
        /// </summary>
        private int next;

        public PopupLabelManager(Vector2 from, Vector2 to, float duration, UIAnchor[] items)
        {
            this.from = from;
            this.to = to;
            this.duration = duration;
            this.items = items;
        }

        public void Pop(Vector2 from, Vector2 to, float duration)
        {
            UIAnchor item = items[next];
            next = (next + 1) % items.Length;
            item.AnchorTween(from, to, duration);
        }

        public void PopText(string text)
        {
            // items[next] is read before Pop advances next, so the text lands on the label that is
            // then tweened.
            UILabel label = items[next].GetComponent<UILabel>();
            if (label != null)
            {
                label.text = text;
            }
            Pop(from, to, duration);
        }

        public void HideAll()
        {
            for (int i = 0; i < items.Length; i++)
            {
                items[i].gameObject.UIHide();
            }
        }
    }
}
