/*
 * Builds full-screen pages as AbsPage with PageType.FullScreen; each subclass chooses whether a
 * top bar shows.
 */
namespace brinenor.ui
{
    public abstract class AbsFullScreenPage : AbsPage
    {
        public AbsFullScreenPage(UILife life, bool hasTopbar, string prefabName)
            : base(life, PageType.FullScreen, hasTopbar, prefabName)
        {
        }
    }
}
