namespace yX.Devs
{
    /// The same log under the older namespace.
    public class Logger : jalriNor.Devs.Logger
    {
    }
}
