/*
 * Three page kinds: full screen, dialog, and anchor pages.
 */
namespace brinenor.ui
{
    /// <summary>
    /// 页面类型：全屏、对话框、锚点（不参与返回）
    /// </summary>
    public enum PageType
    {
        FullScreen,
        Dialogue,
        Anchor,
    }
}
