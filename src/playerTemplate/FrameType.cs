namespace playerTemplate
{
    /// What a film frame does: play an animation, move to a destination, or call back.
    public enum FrameType
    {
        Anim,
        Move,
        CallBack
    }
}
