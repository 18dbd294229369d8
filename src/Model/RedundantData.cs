/*
 * Links one item index to a related item index, tagged as a create-parent or create relation.
 */
namespace Game.Main.Model
{
    public class RedundantData //预留数据类
    {
        public enum DataType
        {
            CreateParentIndex,
            CreateIndex
        }

        public int index;       //物品序列
        public DataType type;   //数据类型
        public int relateIndex; //相关物品序列
    }
}
