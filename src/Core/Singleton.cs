/*
 * Creates T on the first Instance read and returns that same object afterwards; T need not derive
 * from Singleton.
 */
namespace Game.Core
{
    /// <summary>
    /// 单例：第一次读取Instance时创建
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T instance;

        public static T Instance
        {
            get { return instance ?? (instance = new T()); }
        }
    }
}
