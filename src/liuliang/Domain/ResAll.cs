/*
 * Holds title, auctionUrl and imageLink strings plus three AllData values named all, pc and
 * wireless, with no logic.
 */
namespace liuliang.Domain
{
    public class ResAll
    {
        public AllData all { get; set; }
        public string auctionUrl { get; set; }
        public string imageLink { get; set; }
        public AllData pc { get; set; }
        public string title { get; set; }
        public AllData wireless { get; set; }
    }
}
