/*
 * Holds one order line with typed fields: 64-bit ids, an int count, a float amount and a DateTime.
 * All are plain get/set, defaulting to zero or DateTime.MinValue when unset.
 */
using System;

namespace liuliang.Domain
{
  public class SrcOrderItem
  {
    int _alipayNum;

    public int alipayNum
    {
      get { return _alipayNum; }
      set { _alipayNum = value; }
    }
    Int64 _auctionId;

    public Int64 auctionId
    {
      get { return _auctionId; }
      set { _auctionId = value; }
    }
    string _itemTitle;

    public string itemTitle
    {
      get { return _itemTitle; }
      set { _itemTitle = value; }
    }
    string _itemUrl;

    public string itemUrl
    {
      get { return _itemUrl; }
      set { _itemUrl = value; }
    }
    Int64 _orderId;

    public Int64 orderId
    {
      get { return _orderId; }
      set { _orderId = value; }
    }
    string _picUrl;

    public string picUrl
    {
      get { return _picUrl; }
      set { _picUrl = value; }
    }
    /// <summary>
    /// A float keeps about seven significant digits, so 123456.78 is held as 123456.78125.
    /// </summary>
    float _tradeAmt;

    public float tradeAmt
    {
      get { return _tradeAmt; }
      set { _tradeAmt = value; }
    }
    DateTime _tradeTime;

    public DateTime tradeTime
    {
      get { return _tradeTime; }
      set { _tradeTime = value; }
    }

  }
}
