/*
 * Holds sixteen listing fields as plain string properties, each a get/set over its own private
 * backing field with no validation, parsing or side effects. Values that look numeric, such as
 * prices, fees, sales and comment counts, stay as text exactly as assigned, and every property
 * reads null until set.
 */
namespace liuliang.Domain
{
  /// <summary>
  /// The property names are lower case with underscores. Anywhere this type is bound by property
  /// name, renaming one changes which key fills it.
  /// </summary>
  public class Auction
  {
    string _comment_count;

    public string comment_count
    {
      get { return _comment_count; }
      set { _comment_count = value; }
    }
    string _comment_url;

    public string comment_url
    {
      get { return _comment_url; }
      set { _comment_url = value; }
    }
    string _detail_url;

    public string detail_url
    {
      get { return _detail_url; }
      set { _detail_url = value; }
    }
    string _item_loc;

    public string item_loc
    {
      get { return _item_loc; }
      set { _item_loc = value; }
    }
    string _nick;

    public string nick
    {
      get { return _nick; }
      set { _nick = value; }
    }
    string _nid;

    public string nid
    {
      get { return _nid; }
      set { _nid = value; }
    }
    string _pic_url;

    public string pic_url
    {
      get { return _pic_url; }
      set { _pic_url = value; }
    }
    string _pid;

    public string pid
    {
      get { return _pid; }
      set { _pid = value; }
    }
    string _raw_title;

    public string raw_title
    {
      get { return _raw_title; }
      set { _raw_title = value; }
    }
    /// <summary>
    /// reserve_price and the view_ values are strings, so sorting or summing them needs an explicit
    /// parse; compared as text, "100" orders before "20".
    /// </summary>
    string _reserve_price;

    public string reserve_price
    {
      get { return _reserve_price; }
      set { _reserve_price = value; }
    }
    string _shopLink;

    public string shopLink
    {
      get { return _shopLink; }
      set { _shopLink = value; }
    }
    string _title;

    public string title
    {
      get { return _title; }
      set { _title = value; }
    }
    string _user_id;

    public string user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }
    string _view_fee;

    public string view_fee
    {
      get { return _view_fee; }
      set { _view_fee = value; }
    }
    string _view_price;

    public string view_price
    {
      get { return _view_price; }
      set { _view_price = value; }
    }
    string _view_sales;

    public string view_sales
    {
      get { return _view_sales; }
      set { _view_sales = value; }
    }
  }
}
