/*
 * The screen shown over a map. Its back button returns to the map view, and its lock mask opens
 * the purchase view when pressed. UnlockGameView hides the mask and lifts the touch lock of the
 * shared Scene.
 */
using Game.Core;
using Game.Main.Controller;
using Game.Main.Model;
using Game.Manager;
using UnityEngine.UI;

namespace Game.Main.View
{
    /// <summary>
    /// 游戏界面：Mask挡住触摸，LockMask盖住未解锁的场景，点击打开商店
    /// </summary>
    public class GameView : BaseView
    {
        private SceneController clr;

        public GameView(SceneController clr) : base("prefabs/ui/gameview", UIManager.Instance.uiLayer)
        {
            viewName = "GameView";
            this.clr = clr;
        }

        protected override void OnLoaded()
        {
            // These lambdas read clr when clicked, by which time the constructor body has set it.
            GetChild("BtnBack").GetComponent<Button>().onClick.AddListener(() => clr.ChangeScene(SceneType.MAP_VIEW));
            GetChild("LockMask").GetComponent<Button>().onClick.AddListener(() => clr.OCPurchaseView(true, false));
            // Read once, at creation; after that, only UnlockGameView changes the mask.
            SetLockMaskActive(!SaveManager.Instance.IsUnlock);
        }

        public override void Open()
        {
            base.Open();
            // On each Open the Mask is shown again, and it stays until SetMaskActive(false) is
            // called.
            SetMaskActive(true);
        }

        public void SetMaskActive(bool val)
        {
            GetChild("Mask").gameObject.SetActive(val);
        }

        public void SetLockMaskActive(bool val)
        {
            GetChild("LockMask").gameObject.SetActive(val);
        }

        public void UnlockGameView()
        {
            SetLockMaskActive(false);
            // Clears isLock on the shared Scene, so its Update starts handling touches.
            Singleton<Scene>.Instance.UnlockScene();
        }
    }
}
