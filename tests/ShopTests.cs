/*
 * Checks the purchase flow in scene 2. OpenShopInScene2 starts a session with one saved character,
 * enters the locked scene and opens the shop from its lock mask. Each test then clicks purchase,
 * restore or close, and answers the validation prompt with Play.Answer. A purchase succeeds only
 * when Store.AnswerPaid(true) is called before the click. Without it, the lock mask and the lock
 * stay and the character cannot be dragged. With it, the shop and mask close, isUnlock is saved as
 * 1 and dragging moves the character.
 */
using Billing;
using Game.Main;
using Game.Manager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        /// <summary>Scene 2, locked, with a character at (0, 0); the shop opened from the lock mask.</summary>
        private static GameMain OpenShopInScene2()
        {
            Play.Reset();
            Play.WriteArchive("{\"0\":1,\"54\":2,\"1\":\"girl\",\"13\":4}");
            GameMain main = Play.Start();
            Play.EnterScene(2);
            Play.Click("gameview/LockMask");
            // The purchase button reads GO before any unlock. The paid test later checks that it
            // is greyed after unlocking.
            Assert.Equal("GO", Play.Text("UILayer/purchaseview/Block1/BtnPurchase/Text"));
            return main;
        }

        [Fact]
        public void UnpaidPurchaseLeavesTheSceneLocked()
        {
            OpenShopInScene2();
            Play.Click("purchaseview/Block1/BtnPurchase");
            // Play.Answer with no argument passes validation, since the validation view closes.
            // The store then reports unpaid because AnswerPaid was never set, so the shop stays
            // open.
            Play.Answer();
            Assert.Null(Engine.Find("validationview"));
            Assert.NotNull(Engine.Find("purchaseview"));
            Assert.NotNull(Engine.Find("gameview/LockMask"));
            Assert.False(SaveManager.Instance.IsUnlock);
            Play.Click("purchaseview/BtnClose");
            Play.Drag(0, 0, 1, 0);
            // While locked, a rightward drag leaves the girl at x = 0. In the paid test the same
            // drag moves her to 1.
            Assert.Equal(0, Play.Position("girl").x);
        }

        [Fact]
        public void PaidPurchaseUnlocksScenesAndCharacters()
        {
            GameMain main = OpenShopInScene2();
            Store.AnswerPaid(true);
            Play.Click("purchaseview/Block1/BtnPurchase");
            Play.Answer();
            Assert.Null(Engine.Find("purchaseview"));
            Assert.Null(Engine.Find("gameview/LockMask"));
            Assert.Equal(1, PlayerPrefs.GetInt("isUnlock"));
            Play.Drag(0, 0, 1, 0);
            Assert.Equal(1, Play.Position("girl").x);

            // OCPurchaseView(true, false) reopens the shop after unlocking. The purchase button
            // now uses the Custom/UIGrey shader, and clicking it opens no validation view.
            main.clr.OCPurchaseView(true, false);
            GameObject btnPurchase = Engine.Find("purchaseview/Block1/BtnPurchase");
            Assert.Equal("Custom/UIGrey", btnPurchase.GetComponent<Image>().material.shader.name);
            Play.Click("purchaseview/Block1/BtnPurchase");
            Assert.Null(Engine.Find("validationview"));
        }

        [Fact]
        public void CheckAsksAgainUntilRightAndRestoreOnlyRestores()
        {
            OpenShopInScene2();
            Store.AnswerPaid(true);
            Play.Click("purchaseview/BtnRestore");
            // An empty answer keeps the validation view open. The wrong answer "1" also keeps it
            // open, and clears the input field, as the next assert checks.
            Play.Answer("");
            Assert.NotNull(Engine.Find("validationview"));
            Play.Answer("1");
            Assert.Equal("", Engine.Find("validationview/InputAnswer").GetComponent<InputField>().text);
            Play.Answer();
            Assert.Null(Engine.Find("validationview"));
            // Even with AnswerPaid(true), a validated restore leaves IsUnlock false.
            Assert.False(SaveManager.Instance.IsUnlock);

            Play.Click("purchaseview/BtnRestore");
            // Restore opens the validation view again, and its own close button dismisses it
            // without an answer.
            Play.Click("validationview/BtnClose");
            Assert.Null(Engine.Find("validationview"));
        }

        [Fact]
        public void CloseButtonClosesTheShopAndShowsTheScene()
        {
            OpenShopInScene2();
            // While the shop is open, SceneLayer cannot be found. Closing the shop brings it back
            // with the girl in it.
            Assert.Null(Engine.Find("SceneLayer"));
            Play.Click("purchaseview/BtnClose");
            Assert.Null(Engine.Find("purchaseview"));
            Assert.NotNull(Engine.Find("SceneLayer/girl"));
        }
    }
}
