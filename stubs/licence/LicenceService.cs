// Stand-in for the maker's account and licence service (liuliang.WF.IService1, the service that
// Service1Client calls): a WCF service over BasicHttpBinding on loopback that always refuses.
// HasRight is false, GetHasRightSoft is empty, UserLogin and UserSelect carry a refusal in Msg,
// UserReg answers a refusal, and the rest answer empty.
// Usage: stub-licence <port>; the address is http://127.0.0.1:<port>/Service1.
using System;
using System.ServiceModel;
using System.Threading;
using liuliang.WF;

namespace Stubs
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class LicenceService : IService1
    {
        public const string Refused = "授权服务拒绝了请求";

        public static void Main(string[] args)
        {
            var host = new ServiceHost(new LicenceService(), new Uri("http://127.0.0.1:" + args[0] + "/"));
            host.AddServiceEndpoint(typeof(IService1), new BasicHttpBinding(), "Service1");
            host.Open();
            Console.WriteLine("listening");
            Thread.Sleep(Timeout.Infinite);
        }

        public bool HasRight(string userId, int softId) { return false; }
        public int[] GetHasRightSoft(string userId) { return new int[0]; }
        public UserWcfRet UserLogin(string UserName, string password) { return new UserWcfRet { Msg = Refused }; }
        public UserWcfRet UserSelect(string userName) { return new UserWcfRet { Msg = Refused }; }
        public string UserReg(RegisterViewModel model) { return Refused; }
        public string AfterGet(int shopID) { return ""; }
        public long[] GetItems(int shop) { return new long[0]; }
        public LastRet GetLast(int shop, long[] items) { return null; }
        public publicIdNameModel[] GetShops(string userID) { return new publicIdNameModel[0]; }
        public SoftManger[] GetSoftList() { return new SoftManger[0]; }
        public publicIdNameModel[] getSrc() { return new publicIdNameModel[0]; }
        public DateTime PublicGetLast(UploadType type, int shopID, string p) { return DateTime.MinValue; }
        public void UpdateSoftDown(int id, string userId, int softType, int mode) { }
    }
}
