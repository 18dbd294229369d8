/*
 * The title screen: the start button goes to the map view and the promo button asks the controller
 * to open the promo view. Both handlers read clr only when clicked, after the constructor has set
 * it.
 */
using Game.Core;
using Game.Main.Controller;
using Game.Main.Model;
using Game.Manager;
using UnityEngine.UI;

namespace Game.Main.View
{
    public class MainView : BaseView
    {
        private SceneController clr;

        public MainView(SceneController clr) : base("prefabs/ui/mainview", UIManager.Instance.uiLayer)
        {
            viewName = "MainView";
            this.clr = clr;
        }

        protected override void OnLoaded()
        {
            GetChild("BtnStart").GetComponent<Button>().onClick.AddListener(() => clr.ChangeScene(SceneType.MAP_VIEW));
            GetChild("BtnPromo").GetComponent<Button>().onClick.AddListener(() => clr.OCPromoView(true, false));
        }
    }
}
