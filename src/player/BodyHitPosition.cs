using brinenor.unity.extension;

namespace Player
{
    /// <summary>
    /// marks the point of the fighter's body where hits land: damage numbers and the submission camera aim at it.
    /// </summary>
    public class BodyHitPosition : BaseMonoBehaviour
    {
    }
}
