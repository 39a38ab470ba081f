/*
 * Builds UI page prefab paths under one fixed directory.
 */
namespace brinenor.ui
{
    public class UIConfig
    {
        public const string PrefabDir = "UIPage/";

        public static string GetPrefabPath(string prefabName)
        {
            // A slash is added only if PrefabDir lacks one, so "Shop" gives "UIPage/Shop".
            return PrefabDir.EndsWith("/") ? string.Format("{0}{1}", PrefabDir, prefabName) : string.Format("{0}/{1}", PrefabDir, prefabName);
        }
    }
}
