using System.Collections.Generic;

namespace liuliang.Domain
{
    /// <summary>
    /// The res part of SrcSumInfo: src holds the top-level sources, each with its children.
    /// </summary>
    public class Res
    {
        public List<SrcInfo> src { get; set; }
    }
}
