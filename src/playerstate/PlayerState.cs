/*
 * Names each state of the fighter's state machine: standing ones such as Ready, Move, Attacking
 * and Defence, clinch and ground ones split by aggressor and defender, and Lose and End.
 */
namespace playerstate
{
    /// <summary>
    /// the keys of the fighter's state machine.
    /// </summary>
    public enum PlayerState
    {
        /// <summary>
        /// Undifined comes first, so it has the value 0 and is the default of an unset field.
        /// </summary>
        Undifined,
        None,
        Ready,
        Move,
        Leap,
        Attacking,
        RagePunch,
        Hitted,
        Defence,
        DefenceAutoExit,
        Dodge,
        ClinchMove,
        BeClinchedMove,
        ClinchTakeDown,
        SubmissionClinchFailed,
        AggressorSubmissionReady,
        AggressorSubmissionAttack,
        AggressorSubmissionHitted,
        AggressorSubmissionFinished,
        DefenderSubmissionReady,
        DefenderSubmissionAttack,
        DefenderSubmissionHitted,
        DefenderSubmissionDefence,
        DefenderSubmissionAutoExitDefence,
        DefenderSubmissionFinished,
        GroundSkillA,
        GroundSkillB,
        GroundFinishedA,
        GroundFinishedB,
        Lose,
        End
    }
}
