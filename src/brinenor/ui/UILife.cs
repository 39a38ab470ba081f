/*
 * Two lifetimes a page is built with; both background pages pass Global.
 */
namespace brinenor.ui
{
    /// <summary>
    /// 页面生命周期：Global跨场景保留，Local切换场景时销毁
    /// </summary>
    public enum UILife
    {
        Global,
        Local,
    }
}
