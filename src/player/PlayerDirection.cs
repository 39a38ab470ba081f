namespace Player
{
    /// <summary>
    /// a direction of a fighter's move, seen from the fighter.
    /// </summary>
    public enum PlayerDirection
    {
        NONE,
        FORWARD,
        BACK,
        LEFT,
        RIGHT,
        CENTER
    }
}
