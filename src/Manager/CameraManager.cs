/*
 * Keeps the camera x and dispatches CAMERA_POS_CHANGED with it on every MoveCamera call, even when
 * x is unchanged.
 */
using Game.Core;
using Game.Main.Event;

namespace Game.Manager
{
    public class CameraManager : EventDispatcher
    {
        public float x;     //相机X

        public void MoveCamera(float x)
        {
            this.x = x;
            Dispatch(GameEvent.CAMERA_POS_CHANGED, x);
        }
    }
}
