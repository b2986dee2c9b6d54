/*
 * Plain data holder pairing a keyword with two counts and a text-valued roc.
 */
namespace liuliang.Domain
{
	public class Deal
	{
		public int alipayNum{get;set;}

		public string keyWord{get;set;}

		public int num{get;set;}

		public string roc{get;set;}

	}
}
