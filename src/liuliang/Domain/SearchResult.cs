using liuliang.Domain;

namespace liuliang.Domain
{
    /**
     * 搜索的结果对象 
     */
    public class SearchResult
    {
        public Mods mods { get; set; }
    }
}
