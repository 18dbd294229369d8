/*
 * Holds one map's id, base light, sun light and camera X, set together through the constructor and
 * public afterwards.
 */
namespace Game.Main.Model
{
    public class MapData
    {
        public int id;
        public float basicLight;
        public float sunLight;
        public float cameraX;

        public MapData(int id, float basicLight, float sunLight, float cameraX)
        {
            this.id = id;
            this.basicLight = basicLight;
            this.sunLight = sunLight;
            this.cameraX = cameraX;
        }
    }
}
