namespace Util
{
    /// <summary>
    /// TimeHandler里的一个定时事件
    /// </summary>
    public interface ITimeEvent
    {
        void Cancel();
    }
}
