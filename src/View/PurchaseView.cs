using Game.Core;
using Game.Main.Controller;
using Game.Const;
using Game.Manager;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using BasicScript.Component;

namespace Game.Main.View
{
    public class PurchaseView : BaseView
    {

        private SceneController clr;
        private const int STEP_NUM = 9;

        /// <summary>
        /// Opened with isHideScene set, so the scene behind is hidden while the shop shows.
        /// </summary>
        public PurchaseView(SceneController clr) : base("prefabs/ui/purchaseview", UIManager.Instance.uiLayer)
        {
            viewName = "PurchaseView";
            this.clr = clr;
            isHideScene = true;
        }

        protected override void OnLoaded()
        {

            /*----------------关闭--------------------*/
            GameObject btnClose = GetChild("BtnClose").gameObject;
            /*------挤压按钮-----*/
            ButtonObject btnCloseScript = btnClose.AddComponent<ButtonObject>();
            // Pressing the close button scales it to 1.25 and releasing or leaving returns it to
            // 1, giving a squeeze effect.
            btnCloseScript.InitParams(1.25F, 1.25F, 1, 1);
            UIEventSystem.Get(btnClose).AddEventListener(EventTriggerType.PointerDown, (BaseEventData evt) =>
            {
                AudioManager.Instance.PlaySound("sound_btn_1", 0);
                btnCloseScript.ZoomIn();
            });
            UIEventSystem.Get(btnClose).AddEventListener(EventTriggerType.PointerExit, (BaseEventData evt) =>
            {
                btnCloseScript.ZoomOut();
            });
            UIEventSystem.Get(btnClose).AddEventListener(EventTriggerType.PointerUp, (BaseEventData evt) =>
            {
                btnCloseScript.ZoomOut();
            });
            UIEventSystem.Get(btnClose).AddEventListener(EventTriggerType.PointerClick, (BaseEventData evt) =>
            {
                Debug.Log("点击商店");
                // Closing goes through the controller, which owns opening and closing of every
                // view.
                clr.OCPurchaseView(false, true);
            });
            /*----------------购买按钮--------------------*/
            Transform block1 = GetChild("Block1");
            GameObject btnPurchase = block1.Find("BtnPurchase").gameObject;
            // Once the unlock is owned, the art and button are greyed and the Button component
            // removed; no purchase listeners are attached, so the button stays inert.
            if(SaveManager.Instance.IsUnlock)
            {
                // A new material is created per image here, so the grey shader does not alter the
                // shared default UI material.
                block1.Find("Image").GetComponent<Image>().material = new Material(Shader.Find("Custom/UIGrey"));
                btnPurchase.GetComponent<Image>().material = new Material(Shader.Find("Custom/UIGrey"));
                Object.Destroy(btnPurchase.GetComponent<Button>());
            }
            else
            {
                UIEventSystem.Get(btnPurchase).AddEventListener(EventTriggerType.PointerDown, OnBtnPurchaseDown);
                UIEventSystem.Get(btnPurchase).AddEventListener(EventTriggerType.PointerClick, OnBtnPurchaseClick);
            }
            // The price stays empty until the store reports one, so a fallback label is shown
            // instead of a blank button.
            if(string.IsNullOrEmpty(PurchasingManager.Instance.unlockAllPrice))
            {
                btnPurchase.transform.Find("Text").GetComponent<Text>().text = "GO";
            }
            else
            {
                btnPurchase.transform.Find("Text").GetComponent<Text>().text = PurchasingManager.Instance.unlockAllPrice;
            }
            block1.Find("TxtTitle").GetComponent<Text>().text = TextConst.TEXT_5;
            Transform des = block1.Find("TxtDescription");
            des.GetComponent<Text>().text = TextConst.TEXT_6;
            // Russian text runs longer, so the description uses a smaller font and tighter spacing
            // to fit.
            if(Application.systemLanguage == SystemLanguage.Russian)
            {
                des.GetComponent<Text>().fontSize = 22;
                des.GetComponent<Text>().lineSpacing = 1f;
            }
            /*----------------恢复购买按钮--------------------*/
            GameObject btnRestore = GetChild("BtnRestore").gameObject;
            UIEventSystem.Get(btnRestore).AddEventListener(EventTriggerType.PointerDown, OnBtnRestoreDown);
            UIEventSystem.Get(btnRestore).AddEventListener(EventTriggerType.PointerClick, OnBtnRestoreClick);
            btnRestore.transform.Find("Text").GetComponent<Text>().text = TextConst.TEXT_1;

        }

        private void OnBtnPurchaseDown(BaseEventData evt)
        {
            AudioManager.Instance.PlaySound("sound_btn_1", 0);
        }

        private void OnBtnPurchaseClick(BaseEventData evt)
        {
            // Purchase and restore both open the validation view; the last argument picks the
            // action, 1 for buying the unlock.
            clr.OCValidationView(true, true, 1);
        }

        private void OnBtnRestoreDown(BaseEventData evt)
        {
            AudioManager.Instance.PlaySound("sound_btn_1", 0);
        }

        private void OnBtnRestoreClick(BaseEventData evt)
        {
            // Mode 2 asks the validation view to restore earlier purchases.
            clr.OCValidationView(true, true, 2);
        }

    }

}
