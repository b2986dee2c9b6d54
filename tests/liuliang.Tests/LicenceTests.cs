using System.Diagnostics;
using System.ServiceModel;
using liuliang.WF;
using Xunit;

namespace liuliang.Tests
{
    /// <summary>
    /// The account-service client against the stand-in service, which always refuses.
    /// </summary>
    public class LicenceTests
    {
        [Fact]
        public void ClientGetsTheRefusals()
        {
            var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            // the stand-in runs as its own program, as the README's example uses it
            var service = Process.Start(new ProcessStartInfo("mono", System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "stub-licence.exe") + " " + port) { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                Assert.Equal("listening", service.StandardOutput.ReadLine());
                var client = new Service1Client(new BasicHttpBinding { UseDefaultWebProxy = false },
                    new EndpointAddress("http://127.0.0.1:" + port + "/Service1"));
                Assert.Equal(Stubs.LicenceService.Refused, client.UserLogin("seller", "secret").Msg);
                Assert.False(client.HasRight("seller", 1));
                Assert.Empty(client.GetHasRightSoft("seller"));
                Assert.Equal(Stubs.LicenceService.Refused, client.UserReg(new RegisterViewModel()));
                client.Close();
            }
            finally
            {
                service.Kill();
            }
        }
    }
}
