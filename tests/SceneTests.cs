/*
 * Drives a started game session through scene navigation and an elevator scene change. Each test
 * calls Play.Reset and then Play.Start, so shared singletons such as SceneModel and CameraManager
 * start fresh. Anything set after Start, such as the map config camera value or the elevator flag
 * on a record, is read by the later scene change. The first test walks from the main menu into
 * scene 1, back to the map, into scene 2 and out to the main menu again.
 */
using Game.Core;
using Game.Main.Event;
using Game.Main.Model;
using Game.Manager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SceneTests
    {
        [Fact]
        public void WalkFromMenuThroughMapIntoScenesAndBack()
        {
            Play.Reset();
            Play.Start();
            // This is set after Start but before EnterScene, so scene 1 opens with the camera at x
            // = 3, as the assert below confirms.
            Singleton<SceneModel>.Instance.mapConfig[0].cameraX = 3;
            CameraManager camera = Singleton<CameraManager>.Instance;

            Play.EnterScene(1);
            Assert.NotNull(Engine.Find("UILayer/gameview/BtnBack"));
            Assert.Null(Engine.Find("gameview/LockMask"));
            Assert.Null(Engine.Find("gameview/Mask"));
            Assert.Equal(3, camera.x);
            // A finger move of -1 along x shifts the camera by +1, from 3 to 4. In the locked
            // scene 2 below, the same drag leaves the camera at 0.
            Play.Drag(0, 0, -1, 0);
            Assert.Equal(4, camera.x);

            Play.ChangeView("gameview/BtnBack");
            Play.ChangeView("mapview/BtnScene2");
            Assert.NotNull(Engine.Find("gameview/LockMask"));
            Assert.Equal(0, camera.x);
            Play.Drag(0, 0, -1, 0);
            Assert.Equal(0, camera.x);

            Play.ChangeView("gameview/BtnBack");
            Play.ChangeView("mapview/BtnBack");
            Assert.NotNull(Engine.Find("UILayer/mainview"));
            Assert.Null(Engine.Find("gameview"));
        }

        [Fact]
        public void ElevatorCarriesItsItemsToTheNewMap()
        {
            Play.Reset();
            Play.WriteArchive("{\"0\":1,\"54\":1,\"1\":\"lamp\"},{\"0\":2,\"54\":1,\"1\":\"sofa\"}");
            Play.Start();
            SceneModel model = Singleton<SceneModel>.Instance;
            // Only the first record, the lamp, is flagged, so after the change the lamp is in the
            // scene and the sofa is not.
            model.archiveData[0].inElevator = 1;

            GlobalEventSystem.Dispatch(GameEvent.CHANGE_SCENE_BY_ELEVATOR, (int)SceneType.SCENE_2);
            // The elevator change is not immediate. After three seconds the transfer flag is clear
            // and the game view is shown.
            Engine.Wait(3);
            Assert.False(model.isElevatorTransfer);
            Assert.NotNull(Engine.Find("UILayer/gameview"));
            Assert.NotNull(Engine.Find("SceneLayer/lamp"));
            Assert.Null(Engine.Find("SceneLayer/sofa"));
            Assert.Equal(2, model.archiveData[0].mapId);
        }
    }
}
