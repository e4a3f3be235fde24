// Stand-in for the outside payments integration's configuration: it reads NAME=VALUE lines from
// SagePay.settings beside this assembly.
using System.IO;
using System.Linq;

namespace Sage.Intergration.SagePay.Payments
{
    public class Configuration
    {
        public Configuration()
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(Configuration).Assembly.Location), "SagePay.settings");
            ServerInfo = new ServerInfo
            {
                SagePayLandingPage = File.ReadAllLines(file)
                    .First(l => l.StartsWith("SagePayLandingPage=")).Substring("SagePayLandingPage=".Length)
            };
        }

        public ServerInfo ServerInfo { get; }
    }

    public class ServerInfo
    {
        public string SagePayLandingPage { get; set; }
    }
}
