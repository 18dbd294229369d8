/*
 * Tests the promo page. Opening it lists apps by package name, sets the first icon at once and the
 * next one a frame later, and a click opens the app's link through Application.OpenURL, which the
 * stub logs. Opening the page again reuses the same page object. IsInstallApp is checked on its
 * own for an exact, case-sensitive match.
 */
using System.Collections.Generic;
using Game.Main.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class PromoTests
    {
        [Fact]
        public void PageListsAppsLoadsIconsInTurnAndIsReused()
        {
            Play.Reset();
            Play.Start();
            Play.Click("mainview/BtnPromo");
            GameObject page = Engine.Find("UILayer/promoview");
            Image first = Engine.Find("promoview/Content/com.example.puzzle").GetComponent<Image>();
            Image second = Engine.Find("promoview/Content/com.example.coloring").GetComponent<Image>();
            Assert.NotNull(first.sprite);
            Assert.Null(second.sprite);
            // One more frame is what sets the second icon.
            Engine.Frame();
            Assert.NotNull(second.sprite);

            string log = Play.CaptureLog(() => Play.Click("promoview/Content/com.example.coloring"));
            Assert.Contains("https://example.com/apps/com.example.coloring", log);
            Play.Click("promoview/BtnClose");
            Assert.Null(Engine.Find("promoview"));
            Play.Click("mainview/BtnPromo");
            // Getting the same object back shows the page was hidden and shown again, not rebuilt.
            Assert.Same(page, Engine.Find("UILayer/promoview"));
        }

        [Fact]
        public void InstalledAppIsOnlyAnExactPackageName()
        {
            Play.Reset();
            // Only IsInstallApp is called, so the view is built with null and never shown.
            PromoView view = new PromoView(null);
            List<string> installed = new List<string> { "com.example.a", "com.example.b" };
            Assert.True(view.IsInstallApp("com.example.b", installed));
            Assert.False(view.IsInstallApp("com.example.B", installed));
            Assert.False(view.IsInstallApp("com.example.c", installed));
        }
    }
}
