using Game.Core;
using UnityEngine;

namespace Game.Manager
{
    /// <summary>
    /// The layers are made in code, as no engine scene holds them: views go under uiLayer, the
    /// placed items under sceneLayer, which is hidden while a view with isHideScene is open.
    /// </summary>
    public class UIManager : Singleton<UIManager>
    {
        public Transform sceneLayer = new GameObject("SceneLayer").transform;  //场景层
        public Transform uiLayer = new GameObject("UILayer").transform;        //界面层
    }
}
