/*
 * Finds where an item, or the first item of a seller, ranks in keyword search results, running on
 * the background thread that the base class starts. Run picks one of three page readers by
 * SearchWay and walks pages 1 to TotalPage. Each reader turns one result page into an ordered list
 * of (item ID, seller ID) pairs, and Run compares one side of each pair with SearchContent. A run
 * that is not stopped ends with a MsgType.finish message that reports the hit, the miss or the
 * error text.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Web;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using quadabex.Util;
using ThreadToolkit;

namespace liuliang.Domain
{
    /// <summary>
    /// 查询排名：按关键词读搜索结果的第1页到第TotalPage页，找宝贝ID（或旺旺ID的第一个宝贝）所在的位置
    /// </summary>
    public class SearchModel : BaseThreadObject
    {
        /// <summary>
        /// 关键词
        /// </summary>
        public string KeyWord { get; set; }

        /// <summary>
        /// true按旺旺ID查询，false按宝贝ID查询
        /// </summary>
        public bool bWW { get; set; }

        /// <summary>
        /// 宝贝ID或旺旺ID
        /// </summary>
        public string SearchContent { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public string Sort { get; set; }

        /// <summary>
        /// 查询的页数
        /// </summary>
        public int TotalPage { get; set; }

        /// <summary>
        /// 0淘宝，1天猫，2手机
        /// </summary>
        public int SearchWay { get; set; }

        /// <summary>
        /// The same container is passed to every page request in all three readers.
        /// </summary>
        public CookieContainer allCookie { get; set; }

        /// <summary>
        /// 每页宝贝数：淘宝、天猫、手机
        /// </summary>
        private const int TaobaoPageSize = 44, TmallPageSize = 60, MobilePageSize = 20;

        protected override void Run()
        {
            try
            {
                // Used only to turn a page and position into an overall rank, so it must match the
                // page size that the chosen reader steps by.
                int pageSize = SearchWay == 0 ? TaobaoPageSize : (SearchWay == 1 ? TmallPageSize : MobilePageSize);
                for (int page = 1; page <= TotalPage; page++)
                {
                    // Stop is checked only between pages, so a page that is already being fetched
                    // is read to the end. Returning here sends no finish message.
                    if (IsStop) return;
                    AddText(string.Format("正在查询第{0}页...", page), MsgType.msg);
                    // 每个宝贝：Key为宝贝ID，Value为旺旺ID
                    List<KeyValuePair<string, string>> list = SearchWay == 0 ? Taobao(page) : (SearchWay == 1 ? Tmall(page) : Mobile(page));
                    // The list keeps page order, so i + 1 is the position on the page. The first
                    // match wins, which for a seller search is that seller's highest-placed item.
                    for (int i = 0; i < list.Count; i++)
                    {
                        // The comparison is exact, ordinal and case-sensitive, so any extra spaces
                        // in SearchContent mean no match.
                        if ((bWW ? list[i].Value : list[i].Key) == SearchContent)
                        {
                            // Rank worked through for SearchWay 0, page 3 and i = 4: (3 - 1) * 44
                            // + 4 + 1 = 93.
                            AddText(string.Format("宝贝{0}在第{1}页第{2}个，排名第{3}名", list[i].Key, page, i + 1, (page - 1) * pageSize + i + 1), MsgType.finish);
                            return;
                        }
                    }
                }
                // Also reached at once when TotalPage is 0 or less, because the loop then never
                // runs.
                AddText(string.Format("前{0}页没有找到{1}", TotalPage, SearchContent), MsgType.finish);
            }
            catch (Exception ex)
            {
                // Any exception from a reader ends the whole search, for example the no-results
                // exception from Taobao or a JSON parse error; pages that were already read are
                // not kept.
                AddText("查询失败：" + ex.Message, MsgType.finish);
            }
        }

        /// <summary>
        /// 淘宝：页面中的g_page_config
        /// </summary>
        private List<KeyValuePair<string, string>> Taobao(int page)
        {
            // s is the zero-based offset of the first item, so page 2 gives s=44. Sort is inserted
            // as it is, without encoding.
            string url = string.Format("http://s.taobao.com/search?q={0}&sort={1}&s={2}", HttpUtility.UrlEncode(KeyWord), Sort, (page - 1) * TaobaoPageSize);
            string html = HttpUtil.HttpGetUtf8(url, allCookie);
            // The results sit in the HTML as a JavaScript assignment, and the JSON object starts
            // right after this marker.
            int start = html.IndexOf("g_page_config = ");
            if (start < 0)
            {
                throw new Exception("第" + page + "页没有搜索结果");
            }
            start += "g_page_config = ".Length;
            // The first "};" after the start is taken as the end. The Substring keeps the "}" and
            // drops the ";": with start 100 and "};" at 500, the length is 401 and covers
            // characters 100 to 500.
            int end = html.IndexOf("};", start);
            SearchResult result = JsonConvert.DeserializeObject<SearchResult>(html.Substring(start, end + 1 - start));
            var list = new List<KeyValuePair<string, string>>();
            // If mods, itemlist, data or auctions is absent, the exception this raises is caught
            // in Run and reported as a failed search.
            foreach (Auction a in result.mods.itemlist.data.auctions)
            {
                list.Add(new KeyValuePair<string, string>(a.nid, a.nick));
            }
            return list;
        }

        /// <summary>
        /// 天猫：GBK页面，每个商品的data-id是宝贝ID，店铺链接是旺旺ID
        /// </summary>
        private List<KeyValuePair<string, string>> Tmall(int page)
        {
            // The keyword is encoded as GBK to match the page encoding that is read below, and the
            // offset steps by 60 items per page.
            string url = string.Format("http://list.tmall.com/search_product.htm?q={0}&sort={1}&s={2}", HttpUtility.UrlEncode(KeyWord, HttpUtil.GBK), Sort, (page - 1) * TmallPageSize);
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(HttpUtil.HttpGetGbk(url, allCookie));
            var list = new List<KeyValuePair<string, string>>();
            // HtmlAgilityPack returns null rather than an empty collection when nothing matches.
            // The page then yields an empty list, and Run moves on to the next page.
            HtmlNodeCollection products = doc.DocumentNode.SelectNodes("//div[contains(@class,'product') and @data-id]");
            if (products != null)
            {
                foreach (HtmlNode p in products)
                {
                    HtmlNode shop = p.SelectSingleNode(".//a[contains(@class,'productShop-name')]");
                    // A product without a shop link gets "" as its seller. DeEntitize turns HTML
                    // entities into plain characters before trimming, so seller names compare as
                    // plain text.
                    list.Add(new KeyValuePair<string, string>(p.GetAttributeValue("data-id", ""), shop == null ? "" : HtmlEntity.DeEntitize(shop.InnerText).Trim()));
                }
            }
            return list;
        }

        /// <summary>
        /// 手机：JSON中的listItem
        /// </summary>
        private List<KeyValuePair<string, string>> Mobile(int page)
        {
            // This reader pages by page number instead of by offset, and n asks for MobilePageSize
            // items per page.
            string url = string.Format("http://s.m.taobao.com/search?q={0}&m=api4h5&n={1}&page={2}", HttpUtility.UrlEncode(KeyWord), MobilePageSize, page);
            // Parse throws when the response is not a JSON object, and Run catches that. A missing
            // listItem gives null here, which leads to an empty list.
            JToken items = JObject.Parse(HttpUtil.HttpGetUtf8(url, allCookie))["listItem"];
            var list = new List<KeyValuePair<string, string>>();
            if (items != null)
            {
                foreach (ListitemMobile m in items.ToObject<List<ListitemMobile>>())
                {
                    list.Add(new KeyValuePair<string, string>(m.itemNumId, m.nick));
                }
            }
            return list;
        }
    }
}
