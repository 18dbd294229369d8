/*
 * A splash screen that, once opened, waits two seconds on a GameMain coroutine and then calls the
 * controller's OnSplashViewClose. It does not hide or destroy itself.
 */
using System.Collections;
using Game.Core;
using Game.Main.Controller;
using Game.Manager;
using UnityEngine;

namespace Game.Main.View
{
    /// <summary>
    /// 闪屏：打开约两秒后自行关闭
    /// </summary>
    public class SplashView : BaseView
    {
        private SceneController clr;

        public SplashView(SceneController clr) : base("prefabs/ui/splashview", UIManager.Instance.uiLayer)
        {
            viewName = "SplashView";
            this.clr = clr;
        }

        public override void Open()
        {
            base.Open();
            GameMain.Instance.StartCoroutine(WaitClose());
        }

        private IEnumerator WaitClose()
        {
            // Each Open starts its own wait, so opening the view twice calls OnSplashViewClose
            // twice.
            yield return new WaitForSeconds(2f);
            clr.OnSplashViewClose();
        }
    }
}
