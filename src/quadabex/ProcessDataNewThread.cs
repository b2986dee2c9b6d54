/*
 * Collects data for one shop in the background. It works through a queue of days first and then
 * through a set of items, pausing pause milliseconds after each remote request. For each day it
 * fetches PC and mobile traffic sources, then the orders for each of those sources. Each item is
 * then fetched day by day from its start date through lastDay. Messages from the fetchers come
 * back through OnText, and Stop is checked between steps.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using liuliang.Domain;
using ThreadToolkit;

namespace quadabex
{
    /// <summary>
    /// 采集线程：先按天采集流量来源和订单，再按商品逐天采集关键词和累计概况
    /// </summary>
    public class ProcessDataNewThread : BaseThreadObject
    {
        private DateTime lastDay;
        private Dictionary<string, DateTime> items;
        private CookieContainer allCookie;
        private int shopId;
        private Queue<DateTime> days;
        private int pause;

        /// <param name="lastDay">采集的最后一天</param>
        /// <param name="items">商品编号和它开始采集的日期</param>
        /// <param name="allCookie">登录后的cookie</param>
        /// <param name="shopId">门店编号</param>
        /// <param name="days">要采集流量来源和订单的日期</param>
        /// <param name="pause">两次请求之间等待的毫秒数</param>
        /// <param name="collection">所在的线程集合</param>
        public ProcessDataNewThread(DateTime lastDay, Dictionary<string, DateTime> items, CookieContainer allCookie,
            int shopId, Queue<DateTime> days, int pause, ThreadCollection<ProcessDataNewThread> collection)
        {
            this.lastDay = lastDay;
            this.items = items;
            this.allCookie = allCookie;
            this.shopId = shopId;
            this.days = days;
            this.pause = pause;
        }

        protected override void Run()
        {
            // 每天三步：PC来源、无线来源、订单
            while (days.Count > 0)
            {
                // The day is dequeued before the stop check, so stopping at the next line leaves
                // that day out of the queue without fetching it.
                DateTime day = days.Dequeue();
                string d = day.ToString("yyyy-MM-dd");
                if (IsStop) return;
                List<SrcInfo> pc = SrcSumInfo.GetDate(day, false, shopId, allCookie, OnText);
                Wait();
                AddText(d + " PC流量来源", MsgType.finishOne);

                if (IsStop) return;
                List<SrcInfo> mobile = SrcSumInfo.GetDate(day, true, shopId, allCookie, OnText);
                Wait();
                AddText(d + " 无线流量来源", MsgType.finishOne);

                // Orders are loaded for each source in the lists just fetched; a null list skips
                // that side.
                LoadOrders(day, false, pc);
                LoadOrders(day, true, mobile);
                if (IsStop) return;
                AddText(d + " 订单", MsgType.finishOne);
            }

            // 每个商品从它的日期采集到最后一天
            foreach (KeyValuePair<string, DateTime> item in items)
            {
                // The range is inclusive and uses dates only. An item that starts two days before
                // lastDay gets three days of three requests each, and a start after lastDay gives
                // none.
                for (DateTime day = item.Value.Date; day <= lastDay; day = day.AddDays(1))
                {
                    if (IsStop) return;
                    KeyWordSearch.LoadData(day, item.Key, false, allCookie, OnText);
                    Wait();
                    KeyWordSearch.LoadData(day, item.Key, true, allCookie, OnText);
                    Wait();
                    GuidAll.LoadData(day, item.Key, allCookie, OnText);
                    Wait();
                }
                AddText("商品" + item.Key, MsgType.finishOne);
            }
            AddText("数据抓取完成", MsgType.finish);
        }

        /// <summary>
        /// 采集每个一级来源的订单
        /// </summary>
        private void LoadOrders(DateTime day, bool mobile, List<SrcInfo> sources)
        {
            if (sources == null) return;
            foreach (SrcInfo src in sources)
            {
                if (IsStop) return;
                try
                {
                    SrcOrderInfo.LoadData(mobile, day, shopId, src.srcId, src.srcLevel, 1, allCookie, OnText);
                }
                catch (Exception ex)
                {
                    // 订单重试也失败时异常会抛出，记下后继续采集
                    OnText(ex.ToString(), MsgType.error, 0);
                }
                Wait();
            }
        }

        /// <summary>
        /// The sender's thread number is dropped, and AddText attaches this object's taskNum
        /// instead.
        /// </summary>
        private void OnText(string msg, MsgType type, int threadNum)
        {
            AddText(msg, type);
        }

        private void Wait()
        {
            // A pause of 0 still gives up the rest of the time slice. A value of -1 waits forever,
            // and other negative values throw.
            Thread.Sleep(pause);
        }
    }
}
