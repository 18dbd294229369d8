using Game.Core;
using Game.Main.Controller;
using Game.Manager;
using UnityEngine.UI;

namespace Game.Main.View
{
    /// <summary>
    /// Dialog with a single confirm button; confirming asks the controller to close it rather than
    /// closing itself.
    /// </summary>
    public class MessageView : BaseView
    {

        private SceneController clr;

        public MessageView(SceneController clr) : base("prefabs/ui/messageview", UIManager.Instance.uiLayer)
        {
            viewName = "MessageView";
            this.clr = clr;
        }

        protected override void OnLoaded()
        {
            Button btnConfirm = GetChild("BG/BtnConfirm").GetComponent<Button>();
            btnConfirm.onClick.AddListener(OnBtnConfirmClick);
        }

        private void OnBtnConfirmClick()
        {
            clr.OCMessageView(false);
        }

    }

}
