/*
 * Three targets for the top bar's back button: the last page, settings, or the home page.
 */
namespace brinenor.ui
{
    /// <summary>
    /// 顶栏返回按钮的作用
    /// </summary>
    public enum BackType
    {
        Last,
        Setting,
        HomePage,
    }
}
