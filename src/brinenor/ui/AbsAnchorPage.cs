/*
 * Builds anchor pages as AbsPage with PageType.Anchor and no top bar.
 */
namespace brinenor.ui
{
    public abstract class AbsAnchorPage : AbsPage
    {
        public AbsAnchorPage(UILife life, string prefabName)
            : base(life, PageType.Anchor, false, prefabName)
        {
        }
    }
}
