using player;

namespace Player.state
{
    /// <summary>
    /// the defender gets up from the ground; the rest as the aggressor's way back.
    /// </summary>
    public class DefenderSubmissionFinished : AggressorSubmissionFinished
    {
        public DefenderSubmissionFinished(PlayerStateSystem system) : base(system, AnimParam.defence_ground_up_move)
        {
        }
    }
}
