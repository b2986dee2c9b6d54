/*
 * Holds one row of per-source statistics as a plain data object: every property only reads or
 * writes its private backing field, with no checks, conversions or change notices, so whatever a
 * caller or deserializer sets comes back unchanged. Instances nest through children, which holds
 * further SrcInfo objects and so can form a tree of any depth.
 */
using System.Collections.Generic;

namespace liuliang.Domain
{
    /// <summary>
    /// There is no constructor, so a new instance has 0 in every number, null in every string and
    /// null in children; code that walks the tree must test children for null before iterating it.
    /// </summary>
    public class SrcInfo
    {
        private int alipayAuctionNumField;
        /// <summary>
        /// Amounts and rates are float, which keeps about seven significant digits: 12345678.9
        /// stored here reads back as 12345679.
        /// </summary>
        private float alipayTradeAmtField;
        private int alipayWinnerNumField;
        private float bounceRateField;
        private float chainRocField;
        private List<SrcInfo> childrenField;
        private int gmvAuctionNumField;
        private float gmvTradeAmtField;
        /// <summary>
        /// hasDiamond and isNew are int, not bool, and any int is accepted, so code that reads them
        /// as flags should compare against a value rather than assume only 0 and 1 arrive.
        /// </summary>
        private int hasDiamondField;
        private int isNewField;
        private int pvField;
        private float rocField;
        /// <summary>
        /// srcId is a string while srcIdLong and srcParentId are int, capped at 2147483647; nothing
        /// here keeps them consistent or checks that a parent id matches another instance's id.
        /// </summary>
        private string srcIdField;
        private int srcIdLongField;
        private int srcLevelField;
        private string srcNameField;
        private int srcParentIdField;
        /// <summary>
        /// theDate is kept as text with no format parsed or enforced, so any date arithmetic needs
        /// the caller to parse it first.
        /// </summary>
        private string theDateField;
        private int uvField;

        public int alipayAuctionNum
        {
            get
            {
                return this.alipayAuctionNumField;
            }
            set
            {
                this.alipayAuctionNumField = value;
            }
        }

        public float alipayTradeAmt
        {
            get
            {
                return this.alipayTradeAmtField;
            }
            set
            {
                this.alipayTradeAmtField = value;
            }
        }

        public int alipayWinnerNum
        {
            get
            {
                return this.alipayWinnerNumField;
            }
            set
            {
                this.alipayWinnerNumField = value;
            }
        }

        public float bounceRate
        {
            get
            {
                return this.bounceRateField;
            }
            set
            {
                this.bounceRateField = value;
            }
        }

        public float chainRoc
        {
            get
            {
                return this.chainRocField;
            }
            set
            {
                this.chainRocField = value;
            }
        }

        /// <summary>
        /// The setter stores the list reference itself, not a copy, so items added to that list
        /// later appear here too, and one list assigned to two parents is shared by both.
        /// </summary>
        public List<SrcInfo> children
        {
            get
            {
                return this.childrenField;
            }
            set
            {
                this.childrenField = value;
            }
        }

        public int gmvAuctionNum
        {
            get
            {
                return this.gmvAuctionNumField;
            }
            set
            {
                this.gmvAuctionNumField = value;
            }
        }

        public float gmvTradeAmt
        {
            get
            {
                return this.gmvTradeAmtField;
            }
            set
            {
                this.gmvTradeAmtField = value;
            }
        }

        public int hasDiamond
        {
            get
            {
                return this.hasDiamondField;
            }
            set
            {
                this.hasDiamondField = value;
            }
        }

        public int isNew
        {
            get
            {
                return this.isNewField;
            }
            set
            {
                this.isNewField = value;
            }
        }

        public int pv
        {
            get
            {
                return this.pvField;
            }
            set
            {
                this.pvField = value;
            }
        }

        public float roc
        {
            get
            {
                return this.rocField;
            }
            set
            {
                this.rocField = value;
            }
        }

        public string srcId
        {
            get
            {
                return this.srcIdField;
            }
            set
            {
                this.srcIdField = value;
            }
        }

        public int srcIdLong
        {
            get
            {
                return this.srcIdLongField;
            }
            set
            {
                this.srcIdLongField = value;
            }
        }

        public int srcLevel
        {
            get
            {
                return this.srcLevelField;
            }
            set
            {
                this.srcLevelField = value;
            }
        }

        public string srcName
        {
            get
            {
                return this.srcNameField;
            }
            set
            {
                this.srcNameField = value;
            }
        }

        public int srcParentId
        {
            get
            {
                return this.srcParentIdField;
            }
            set
            {
                this.srcParentIdField = value;
            }
        }

        public string theDate
        {
            get
            {
                return this.theDateField;
            }
            set
            {
                this.theDateField = value;
            }
        }

        public int uv
        {
            get
            {
                return this.uvField;
            }
            set
            {
                this.uvField = value;
            }
        }
    }
}
