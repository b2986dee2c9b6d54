namespace liuliang.Domain
{
    /**
     * 门店
     */
    public class Shop
    {
        public int id
        {
            get;
            set;
        }

        public string shopName
        {
            get;
            set;
        }

        /// <summary>
        /// Used as the display text when a shop is shown in a list control.
        /// </summary>
        public override string ToString()
        {
            return this.shopName;
        }
    }
}
