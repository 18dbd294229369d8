/*
 * A fading overlay. IsAppear sets the direction and the duration, and Open starts a timed
 * coroutine on GameMain. When the wait ends, a fade-in dispatches LOADING_VIEW_APPEAR and a
 * fade-out asks the controller to destroy the view. CloseView starts the fade-out.
 */
using System.Collections;
using Game.Core;
using Game.Main.Controller;
using Game.Main.Event;
using Game.Manager;
using UnityEngine;

namespace Game.Main.View
{
    /// <summary>
    /// 加载界面：淡入完成后派发LOADING_VIEW_APPEAR，淡出完成后由控制器销毁
    /// </summary>
    public class LoadingView : BaseView
    {
        private SceneController clr;
        private bool isAppear;      //淡入或淡出
        private float time;         //淡入淡出时间

        public LoadingView(SceneController clr) : base("prefabs/ui/loadingview", UIManager.Instance.uiLayer)
        {
            viewName = "LoadingView";
            this.clr = clr;
        }

        /// <summary>
        /// Call this before Open, which reads isAppear and time.
        /// </summary>
        public void IsAppear(bool val, float time)
        {
            isAppear = val;
            this.time = time;
        }

        public override void Open()
        {
            base.Open();
            GameMain.Instance.StartCoroutine(Fade(isAppear));
        }

        public void CloseView()
        {
            // Flipping isAppear makes a fade-in that is still waiting give up when it wakes.
            IsAppear(false, time);
            GameMain.Instance.StartCoroutine(Fade(false));
        }

        private IEnumerator Fade(bool appear)
        {
            yield return new WaitForSeconds(time);
            //已销毁，或已开始相反方向的淡入淡出
            if (transform == null || appear != isAppear) yield break;
            // Example: a fade-in with time 1, then CloseView at 0.4. At 1.0 the fade-in sees that
            // isAppear is false and stops; at 1.4 the fade-out destroys the view.
            if (appear) Dispatch(GameEvent.LOADING_VIEW_APPEAR);
            else clr.DestroyLoadingView();
        }
    }
}
