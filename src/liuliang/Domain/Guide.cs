namespace liuliang.Domain
{
	public class Guide
	{
		public int click{get;set;}

		public string crate{get;set;}

		public int impression{get;set;}

		public int iuv{get;set;}

		public string keyWord{get;set;}

	}
}
