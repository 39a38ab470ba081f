/*
 * The contract a page drives: hooks for its show and close, plus a per-frame Update.
 */
namespace brinenor.ui
{
    /// <summary>
    /// 页面上的一组控件，随页面显示、关闭和每帧更新
    /// </summary>
    public interface IWidget
    {
        void OnPageShow();

        void OnPageClose();

        void Update();
    }
}
