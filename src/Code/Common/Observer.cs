using System.Runtime.CompilerServices;

namespace GNET.Common
{
    /// <summary>
    /// 观察者，当Observable中内容发生变化时被调用
    /// </summary>
    public interface Observer {
        /// <summary>
        /// Observable有更新时被调用
        /// </summary>
        /// <param name="o">被观察者</param>
        /// <param name="arg">更新参数</param>
        void update(Observable o, object arg);
    }
}
