/*
 * Common base requiring every manager to implement ResetManager.
 */
namespace lormevex.TalnoRen.Service.Managers
{
    public abstract class BaseManager
    {
        public abstract void ResetManager();

    }
}
