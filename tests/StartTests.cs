/*
 * Checks startup timing and two framework pieces. Adding a GameMain component shows the splash
 * view for about two seconds, then the loading view. The main menu appears a second later beneath
 * the still-present loading view, which is gone a second after that. By then the log must record
 * an interstitial ad call and gameVersion must be stored as 1.0. The other tests check
 * PurchaseView opening, closing and destroying against the scene layer, and check how
 * EventDispatcher and GlobalEventSystem deliver events.
 */
using System.Collections.Generic;
using Game.Core;
using Game.Main;
using Game.Main.Event;
using Game.Main.View;
using Game.Manager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void SplashThenLoadingThenMainMenu()
        {
            Play.Reset();
            string log = Play.CaptureLog(() =>
            {
                new GameObject("GameMain").AddComponent<GameMain>();
                // One frame is needed before the splash view exists.
                Engine.Frame();
                Assert.NotNull(Engine.Find("UILayer/splashview"));
                Engine.Wait(2.1f);
                Assert.Null(Engine.Find("splashview"));
                Assert.NotNull(Engine.Find("UILayer/loadingview"));
                Assert.Null(Engine.Find("mainview"));
                Engine.Wait(1);
                Assert.NotNull(Engine.Find("UILayer/mainview/BtnStart"));
                Assert.NotNull(Engine.Find("loadingview"));
                // The last wait runs inside CaptureLog, so everything logged until loading ends is
                // in the captured text.
                Engine.Wait(1.1f);
            });
            Assert.Null(Engine.Find("loadingview"));
            Assert.Contains("MyApplication.showInterstitialAd", log);
            Assert.Equal("1.0", PlayerPrefs.GetString("gameVersion"));
        }

        [Fact]
        public void ViewOpensHiddenUntilOpenAndHidesTheScene()
        {
            Play.Reset();
            Transform sceneLayer = UIManager.Instance.sceneLayer;
            // Constructing the view creates no purchaseview object. It appears only on Open, which
            // raises VIEW_OPEN once and hides the scene layer.
            PurchaseView view = new PurchaseView(null);
            int opened = 0;
            view.Bind(ViewEvent.VIEW_OPEN, evt => opened++);
            Assert.Null(Engine.Find("UILayer/purchaseview"));

            view.Open();
            Assert.Equal(1, opened);
            Assert.NotNull(Engine.Find("UILayer/purchaseview"));
            Assert.False(sceneLayer.gameObject.activeSelf);

            // Close(false) removes the object and shows the scene layer again.
            view.Close(false);
            Assert.Null(Engine.Find("UILayer/purchaseview"));
            Assert.True(sceneLayer.gameObject.activeSelf);

            view.Open();
            // Destroy on an open view clears its transform, removes its object and reactivates the
            // scene layer, just as Close does.
            view.Destroy();
            Assert.Null(view.transform);
            Assert.Null(Engine.Find("UILayer/purchaseview"));
            Assert.True(sceneLayer.gameObject.activeSelf);
        }

        [Fact]
        public void EventsReachTheirHandlersInOrderWithTheParameter()
        {
            Play.Reset();
            List<object> got = new List<object>();
            EventDispatcher dispatcher = new EventDispatcher();
            dispatcher.Bind("a", evt => got.Add(evt.Parameters));
            dispatcher.Bind("a", evt => got.Add(evt.type));
            dispatcher.Dispatch("a", 7);
            // "b" has no handler, so nothing is added. The list ends as 7, "a", true, showing that
            // handlers for one event run in bind order and each receives the dispatched value.
            dispatcher.Dispatch("b", 8);
            GlobalEventSystem.Bind("g", evt => got.Add(evt.Parameters));
            GlobalEventSystem.Dispatch("g", true);
            Assert.Equal(new List<object> { 7, "a", true }, got);
        }
    }
}
