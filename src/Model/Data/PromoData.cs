namespace Game.Model.Data
{
    /// <summary>
    /// 推广的应用
    /// </summary>
    public class PromoData
    {
        public string package;      //包名
        public string icon;         //图标地址
        public string url;          //下载地址
    }
}
