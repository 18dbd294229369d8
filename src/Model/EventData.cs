/*
 * Plain record of one event definition: ids, type bytes, trigger probability and three parameters.
 */
namespace Game.Main.Model
{
    public class EventData
    {
        public int id;
        public byte type;
        public byte subType;
        public byte triggerProb;
        public byte triggerType;
        public int param_1;
        public int[] parma_2;
        public string param_3;
    }
}
