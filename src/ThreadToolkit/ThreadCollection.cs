using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;

namespace ThreadToolkit
{
    /// <summary>
    /// Collection of worker objects that share one log event. Each item's messages are passed on to
    /// this collection's subscribers.
    /// </summary>
    public class ThreadCollection<T> : List<T> where T : BaseThreadObject
    {
        private AddTextDelegate addTextHandler;
        /// <summary>
        /// 添加日志委托
        /// </summary>
        public event AddTextDelegate AddTextEvent
        {
            add
            {
                AddTextDelegate previous;
                // Lock-free subscribe. The combined delegate is only stored if no other thread
                // changed the field in the meantime.
                AddTextDelegate current = this.addTextHandler;
                do
                {
                    previous = current;
                    AddTextDelegate combined = (AddTextDelegate)Delegate.Combine(previous, value);

                    // CompareExchange returns the value it found. If that differs from 'previous',
                    // another thread won the race, so the loop retries with the newer value.
                    current = Interlocked.CompareExchange<AddTextDelegate>(ref this.addTextHandler, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                AddTextDelegate previous;
                AddTextDelegate current = this.addTextHandler;
                do
                {
                    previous = current;
                    // Same retry loop as add. Removing a handler that is not subscribed leaves the
                    // list unchanged.
                    AddTextDelegate combined = (AddTextDelegate)Delegate.Remove(previous, value);

                    current = Interlocked.CompareExchange<AddTextDelegate>(ref this.addTextHandler, combined, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// 创建线程对象
        /// </summary>
        /// <param name="threadOjectType">线程具体对象类型</param>
        /// <param name="count">个数</param>
        /// <param name="p">继承者的对象构造方法（构造方法一定要有taskNum）</param>
        public void CreateObject(Type threadOjectType, int count, params object[] p)
        {
            for (int i = 0; i < count; i++)
            {
                // The type must derive from T and have a constructor that matches p. Otherwise 'as
                // T' gives null and the object is skipped, or CreateInstance throws.
                T obj = Activator.CreateInstance(threadOjectType, p) as T;

                if (obj != null)
                {
                    obj.taskNum = i;
                    this.Add(obj);
                }
            }
        }


        /// <summary>
        /// Forwards every item's messages, with that item's taskNum, to this collection's
        /// subscribers.
        /// </summary>
        private void o_AddTextEvent(string msg, MsgType type, int taskNum)
        {
            // A local copy, so a subscriber leaving on another thread cannot null it between the
            // check and the call.
            AddTextDelegate handler = addTextHandler;
            if (handler != null)
                handler(msg, type, taskNum);
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            foreach (var item in this)
            {
                item.Reset();
            }
        }

        /// <summary>
        /// 开始
        /// </summary>
        public void Start()
        {
            // The start message is reported as task 0, before any item runs.
            o_AddTextEvent("开始", MsgType.msg, 0);
            foreach (var item in this)
            {
                // Subscribe before Start so the item's first messages reach the log. The earlier
                // subscription is removed first, so a second Start does not log twice.
                item.AddTextEvent -= o_AddTextEvent;
                item.AddTextEvent += o_AddTextEvent;

                item.Start();
            }
            
        }


        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            foreach (var item in this)
            {
                item.Stop();
            }
        }



    }
}
