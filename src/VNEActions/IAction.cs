/*
 * Each story step runs as a coroutine against the GameManager, with an optional restoring flag.
 */
namespace VNEActions
{
    using global::VNEActions;
    using System.Collections;

    public interface IAction
    {
        IEnumerator PerformeAction(GameManager gm, bool restoring = false);
    }
}
