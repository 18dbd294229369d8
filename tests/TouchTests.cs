/*
 * Checks touch handling in scene 1, which StartInScene1 fills with two saved records, a sofa and a
 * lamp. A drag that starts on an item moves it by the finger's offset, and the item's new place is
 * written to the archive on leaving the scene. A drag on empty ground moves the camera instead,
 * and later touches are read relative to the moved camera. The remaining tests dispatch game
 * events that change records, lighting and input flags, and check that a scene change releases
 * whatever a finger holds.
 */
using System.IO;
using Game.Core;
using Game.Main;
using Game.Main.Event;
using Game.Main.Model;
using Game.Manager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TouchTests
    {
        private static GameMain StartInScene1()
        {
            Play.Reset();
            Play.WriteArchive("{\"0\":1,\"54\":1,\"1\":\"sofa\",\"2\":\"2.00000\",\"3\":\"1.00000\"},{\"0\":2,\"54\":1,\"1\":\"lamp\",\"2\":\"6.00000\"}");
            GameMain main = Play.Start();
            Play.EnterScene(1);
            return main;
        }

        [Fact]
        public void DraggedItemFollowsTheFingerAndIsSavedThere()
        {
            StartInScene1();
            // The finger moves from (2.2, 1) to (3.2, 2), an offset of (1, 1). The sofa, saved at
            // (2, 1), therefore lands at (3, 2) rather than under the finger.
            Play.Drag(2.2f, 1, 3.2f, 2);
            Assert.Equal(3, Play.Position("sofa").x, 3);
            Assert.Equal(2, Play.Position("sofa").y, 3);

            Play.ChangeView("gameview/BtnBack");
            // Leaving the scene saves the archive. The sofa record now carries 3.00000 and 2.00000
            // in the same text format it was loaded from.
            Assert.Contains("\"1\":\"sofa\",\"2\":\"3.00000\",\"3\":\"2.00000\"", File.ReadAllText(Play.ArchivePath));
        }

        [Fact]
        public void DragOnEmptyGroundSlidesTheCameraAndLaterTouchesFollowIt()
        {
            StartInScene1();
            // The drag starts away from both items, so it moves the camera. A finger move of -2
            // along x leaves camera x at 2.
            Play.Drag(-3, 0, -5, 0);
            Assert.Equal(2, Singleton<CameraManager>.Instance.x);
            // With the camera at 2, the touch at x = 0 now hits the sofa at x = 2, and a move of 1
            // carries it to 3.
            Play.Drag(0, 1, 1, 1);
            Assert.Equal(3, Play.Position("sofa").x);
        }

        [Fact]
        public void GameEventsReachTheScene()
        {
            StartInScene1();
            SceneModel model = Singleton<SceneModel>.Instance;
            // The uint 2 selects the second record, archiveData[1]. Turning it on sets state 1 and
            // stores 0.8 in floatParam1. Turning it off needs only two elements and sets state 0.
            GlobalEventSystem.Dispatch(GameEvent.OPEN_CLOSE_LAMP, new object[] { 2u, true, 0.8f });
            Assert.Equal(1, model.archiveData[1].state);
            Assert.Equal(0.8f, model.archiveData[1].floatParam1);
            GlobalEventSystem.Dispatch(GameEvent.OPEN_CLOSE_LAMP, new object[] { 2u, false });
            Assert.Equal(0, model.archiveData[1].state);

            // A sun light of 0.25 gives an ambient intensity of 0.75. Turning the sun off gives
            // 0.5.
            GlobalEventSystem.Dispatch(GameEvent.CHANGE_SUN_LIGHT, 0.25f);
            Assert.Equal(0.75f, RenderSettings.ambientIntensity);
            GlobalEventSystem.Dispatch(GameEvent.CHANGE_SUN_STATE, false);
            Assert.Equal(0.5f, RenderSettings.ambientIntensity);
            Assert.Contains("pen", Play.CaptureLog(() => GlobalEventSystem.Dispatch(GameEvent.CHANGE_BRUSH, "pen")));

            // With scene touch off, a drag at the sofa leaves it at x = 2. With UI touch off, the
            // game view shows a Mask that goes away once UI touch is back on.
            GlobalEventSystem.Dispatch(GameEvent.CAN_TOUCH_SCENE, false);
            Play.Drag(2, 1, 3, 1);
            Assert.Equal(2, Play.Position("sofa").x);
            GlobalEventSystem.Dispatch(GameEvent.CAN_TOUCH_SCENE, true);
            GlobalEventSystem.Dispatch(GameEvent.CAN_TOUCH_UI, false);
            Assert.NotNull(Engine.Find("gameview/Mask"));
            GlobalEventSystem.Dispatch(GameEvent.CAN_TOUCH_UI, true);
            Assert.Null(Engine.Find("gameview/Mask"));

            // Removing uint 1 deletes the sofa's scene object. After leaving the scene, one record
            // remains and the lamp is still in the saved file.
            GlobalEventSystem.Dispatch(GameEvent.REMOVE_ITEM, 1u);
            Assert.Null(Engine.Find("SceneLayer/sofa"));
            Play.ChangeView("gameview/BtnBack");
            Assert.Single(model.archiveData);
            Assert.Contains("\"1\":\"lamp\"", File.ReadAllText(Play.ArchivePath));
        }

        [Fact]
        public void SceneChangeReleasesWhatFingersHold()
        {
            StartInScene1();
            // The finger goes down on the sofa before the cable-car change and moves after it. The
            // sofa stays at x = 2 and the camera ends at -1, so the held item was let go.
            Engine.Touch(0, TouchPhase.Began, 2, 1);
            GlobalEventSystem.Dispatch(GameEvent.CHANGE_SCENE_BY_CABLE_CAR, (int)SceneType.SCENE_1);
            Engine.Wait(3);
            Engine.Touch(0, TouchPhase.Moved, 3, 1);
            Assert.Equal(2, Play.Position("sofa").x);
            Assert.Equal(-1, Singleton<CameraManager>.Instance.x);
        }
    }
}
