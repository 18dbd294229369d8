/*
 * Every screen is built, shown and torn down through this base. isHideScene ties showing the view
 * to hiding the scene layer and closing it to showing the layer again. Close(true) goes through
 * Destroy, which hides the view first and then drops transform, and GetChild resolves paths under
 * the prefab root.
 */
using Game.Main.Event;
using Game.Manager;
using UnityEngine;

namespace Game.Core
{
    /// <summary>
    /// A view is its prefab instantiated under a layer, hidden until Open; OnLoaded finds its
    /// children. Opening dispatches ViewEvent.VIEW_OPEN on the view.
    /// </summary>
    public abstract class BaseView : EventDispatcher
    {
        public string viewName;
        public Transform transform;         //销毁后为null
        public bool isHideScene;            //打开时隐藏场景

        public BaseView(string prefabPath, Transform layer)
        {
            transform = Object.Instantiate(Resources.Load<GameObject>(prefabPath), layer).transform;
            transform.gameObject.SetActive(false);
            // OnLoaded runs inside the base constructor, before the subclass constructor body, so
            // fields the subclass sets there (such as clr) are still null during OnLoaded. Lambdas
            // that read them later, at click time, do see them.
            OnLoaded();
        }

        /// <summary>
        /// 预制体加载后，子类在此查找子物体
        /// </summary>
        protected virtual void OnLoaded()
        {
        }

        public virtual void Open()
        {
            transform.gameObject.SetActive(true);
            if (isHideScene) UIManager.Instance.sceneLayer.gameObject.SetActive(false);
            Dispatch(ViewEvent.VIEW_OPEN);
        }

        public void Close(bool isDestroy)
        {
            if (isDestroy)
            {
                // Destroy calls Close(false) itself, so the scene layer is shown again before the
                // object goes.
                Destroy();
                return;
            }
            transform.gameObject.SetActive(false);
            if (isHideScene) UIManager.Instance.sceneLayer.gameObject.SetActive(true);
        }

        public void Destroy()
        {
            Close(false);
            Object.Destroy(transform.gameObject);
            // Clearing transform lets coroutines such as LoadingView.Fade see that the view is
            // gone.
            transform = null;
        }

        public Transform GetChild(string path)
        {
            // Only usable before Destroy, because transform is null afterwards.
            return transform.Find(path);
        }
    }
}
