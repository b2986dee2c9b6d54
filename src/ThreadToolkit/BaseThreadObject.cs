using System.Threading;

namespace ThreadToolkit
{
    /// <summary>
    /// 线程对象基类。Start 在后台线程上运行一次子类的 Run；Stop 让 Run 在下一步结束；Reset 让对象可以再次运行。
    /// </summary>
    public abstract class BaseThreadObject
    {
        private volatile bool isStop;

        /// <summary>
        /// 任务编号，随每条消息发出
        /// </summary>
        public int taskNum { get; set; }

        /// <summary>
        /// 添加日志委托
        /// </summary>
        public event AddTextDelegate AddTextEvent;

        /// <summary>
        /// 是否已要求停止，Run 在每一步前检查
        /// </summary>
        protected bool IsStop
        {
            get { return isStop; }
        }

        /// <summary>
        /// 子类的工作
        /// </summary>
        protected abstract void Run();

        /// <summary>
        /// 开始
        /// </summary>
        public void Start()
        {
            Thread t = new Thread(Run);
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            isStop = true;
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            isStop = false;
        }

        /// <summary>
        /// 发送消息，带上本对象的任务编号
        /// </summary>
        protected void AddText(string msg, MsgType type)
        {
            AddTextDelegate handler = AddTextEvent;
            if (handler != null)
            {
                handler(msg, type, taskNum);
            }
        }
    }
}
