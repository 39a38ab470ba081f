using brinenor.unity.extension;

namespace zalderel.cenima
{
    /// <summary>
    /// the fighter's warm-up before the fight.
    /// </summary>
    public class WarmUpActionAnimator : BaseMonoBehaviour
    {
    }
}
