/*
 * The base constructor calls BindGlobalEvents before any subclass constructor body runs.
 */
namespace Game.Core
{
    public abstract class BaseController
    {
        public BaseController()
        {
            BindGlobalEvents();
        }

        protected abstract void BindGlobalEvents();
    }
}
