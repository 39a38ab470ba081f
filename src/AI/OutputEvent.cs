namespace AI
{
    /// <summary>
    /// what a fighter's state machine tells the side that steers it (the player's UI or the AI).
    /// </summary>
    public enum OutputEvent
    {
        TryEnterClinchQTE,
        AggressorSubmissionReady,
        ClinchFinished
    }
}
