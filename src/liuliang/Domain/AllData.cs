namespace liuliang.Domain
{
	/// <summary>
	/// One device's figures of GuidAll; roc is text because it carries a "%", and an impression of
	/// -1 means there is none.
	/// </summary>
	public class AllData
	{
		public int alipayNum{get;set;}

		public int impression{get;set;}

		public int num{get;set;}

		public string roc{get;set;}

		public int uv{get;set;}

	}
}
