using AI;

namespace player
{
    /// <summary>
    /// handles the output events of a fighter.
    /// </summary>
    public interface IEventHandler
    {
        void Handle(OutputEvent evt);
    }
}
