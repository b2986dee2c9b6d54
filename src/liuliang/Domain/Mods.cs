using System.Collections.Generic;

namespace liuliang.Domain
{
    /// <summary>
    /// The mods part of the search page's g_page_config: mods.itemlist.data.auctions holds the
    /// items of one result page.
    /// </summary>
    public class Mods
    {
        public ItemList itemlist { get; set; }

        public class ItemList
        {
            public ItemListData data { get; set; }
        }

        public class ItemListData
        {
            public List<Auction> auctions { get; set; }
        }
    }
}
