using System.Collections;

namespace brinenor.scene
{
    /// One step of a scene's loading: BaseLoadingHelper runs them in order and weighs their progress.
    public interface IProcess
    {
        IEnumerator Excec();

        float GetProgress();

        int GetWeight();
    }
}
