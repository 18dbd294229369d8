/*
 * Groups three item id strings; ItemData keeps a list of these.
 */
namespace Game.Main.Model
{
    public class ComposeData  //影响物组数据
    {
        public string id1;
        public string id2;
        public string id3;
    }
}
