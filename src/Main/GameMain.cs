/*
 * A Unity component that creates the SceneController in Awake and forwards Update and LateUpdate
 * to it on every frame. Its static Instance is the object on which the views start their
 * coroutines.
 */
using Game.Main.Controller;
using UnityEngine;

namespace Game.Main
{
    /// <summary>
    /// 游戏入口：Unity启动的MonoBehaviour，驱动控制器，并为等待的界面运行协程
    /// </summary>
    public class GameMain : MonoBehaviour
    {
        public static GameMain Instance;
        public SceneController clr;

        private void Awake()
        {
            // Instance is set before the controller is built, so a view opened during that
            // construction already finds it.
            Instance = this;
            clr = new SceneController();
        }

        private void Update()
        {
            clr.Update();
        }

        private void LateUpdate()
        {
            clr.LateUpdate();
        }

        private void OnApplicationPause(bool pause)
        {
            //切到后台时保存场景
            if (pause) clr.SaveSceneArchive();
        }
    }
}
