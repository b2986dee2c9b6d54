/*
 * Holds an order as a long orderId plus a list of SrcOrderItem children, both exposed through
 * plain get/set properties without checks.
 */
using System.Collections.Generic;

namespace liuliang.Domain
{
    public class SrcOrder
    {
        private List<SrcOrderItem> _children;

        public List<SrcOrderItem> children
        {
            get { return _children; }
            set { _children = value; }
        }
        private long _orderId;

        public long orderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }

    }
}
