/*
 * Holds twenty-four fields of one listing as plain string properties, each a get/set over its own
 * private backing field. None of them parses, validates or has side effects, and each is null
 * until assigned. Nothing is computed from the values, so callers must convert them themselves.
 */
namespace liuliang.Domain
{
  /// <summary>
  /// Even flag-like members such as isMobileEcard, isP4p and iswebp are strings. A check against
  /// them is a text comparison, and an unset one reads null, not false.
  /// </summary>
  public class ListitemMobile
  {
    string _act;

    public string act
    {
      get { return _act; }
      set { _act = value; }
    }
    string _area;

    public string area
    {
      get { return _area; }
      set { _area = value; }
    }
    string _auctionType;

    public string auctionType
    {
      get { return _auctionType; }
      set { _auctionType = value; }
    }
    string _category;

    public string category
    {
      get { return _category; }
      set { _category = value; }
    }
    string _coinLimit;

    public string coinLimit
    {
      get { return _coinLimit; }
      set { _coinLimit = value; }
    }
    string _favoriteUrl;

    public string favoriteUrl
    {
      get { return _favoriteUrl; }
      set { _favoriteUrl = value; }
    }
    string _freight;

    public string freight
    {
      get { return _freight; }
      set { _freight = value; }
    }
    string _img2;

    public string img2
    {
      get { return _img2; }
      set { _img2 = value; }
    }
    string _isMobileEcard;

    public string isMobileEcard
    {
      get { return _isMobileEcard; }
      set { _isMobileEcard = value; }
    }
    string _isP4p;

    public string isP4p
    {
      get { return _isP4p; }
      set { _isP4p = value; }
    }
    string _iswebp;

    public string iswebp
    {
      get { return _iswebp; }
      set { _iswebp = value; }
    }
    /// <summary>
    /// itemNumId is text, and sorting ids as strings puts "9" after "10", so parse it first when
    /// numeric order matters.
    /// </summary>
    string _itemNumId;

    public string itemNumId
    {
      get { return _itemNumId; }
      set { _itemNumId = value; }
    }
    string _mobileDiscount;

    public string mobileDiscount
    {
      get { return _mobileDiscount; }
      set { _mobileDiscount = value; }
    }
    string _name;

    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    string _nick;

    public string nick
    {
      get { return _nick; }
      set { _nick = value; }
    }
    string _originalPrice;

    public string originalPrice
    {
      get { return _originalPrice; }
      set { _originalPrice = value; }
    }
    string _previewUrl;

    public string previewUrl
    {
      get { return _previewUrl; }
      set { _previewUrl = value; }
    }
    /// <summary>
    /// price, priceWap and originalPrice are separate strings with no link enforced between them.
    /// Working out a difference means parsing each one and handling null or empty values.
    /// </summary>
    string _price;

    public string price
    {
      get { return _price; }
      set { _price = value; }
    }
    string _priceWap;

    public string priceWap
    {
      get { return _priceWap; }
      set { _priceWap = value; }
    }
    string _url;

    public string url
    {
      get { return _url; }
      set { _url = value; }
    }
    string _userType;

    public string userType
    {
      get { return _userType; }
      set { _userType = value; }
    }
    string _wwimUrl;

    public string wwimUrl
    {
      get { return _wwimUrl; }
      set { _wwimUrl = value; }
    }
    /// <summary>
    /// zkGroup and zkType are stored as given; nothing here ties one to the other.
    /// </summary>
    string _zkGroup;

    public string zkGroup
    {
      get { return _zkGroup; }
      set { _zkGroup = value; }
    }
    string _zkType;

    public string zkType
    {
      get { return _zkType; }
      set { _zkType = value; }
    }
  }
}
