/*
 * The map selection screen: its six scene buttons and its back button each ask the controller to
 * change scene.
 */
using Game.Core;
using Game.Main.Controller;
using Game.Main.Model;
using Game.Manager;
using UnityEngine.UI;

namespace Game.Main.View
{
    public class MapView : BaseView
    {
        private SceneController clr;

        public MapView(SceneController clr) : base("prefabs/ui/mapview", UIManager.Instance.uiLayer)
        {
            viewName = "MapView";
            this.clr = clr;
        }

        protected override void OnLoaded()
        {
            //BtnScene1到BtnScene6进入SCENE_1到SCENE_6
            for (int i = 0; i < 6; i++)
            {
                // A fresh local on each pass, so each lambda keeps its own value: i = 2 gives
                // SCENE_3 for BtnScene3.
                SceneType type = SceneType.SCENE_1 + i;
                GetChild("BtnScene" + (i + 1)).GetComponent<Button>().onClick.AddListener(() => clr.ChangeScene(type));
            }
            GetChild("BtnBack").GetComponent<Button>().onClick.AddListener(() => clr.ChangeScene(SceneType.MAIN_VIEW));
        }
    }
}
