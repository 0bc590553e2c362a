// Starts the PDC Processor module the way the maker's service broker does, for trying it out: see BrokerHost.
using System;
using System.IO;

namespace ServiceBrokerHost
{
    public static class Program
    {
        /// <summary>ServiceBrokerHost.exe &lt;database entries (JSON array)&gt; &lt;port&gt;; runs until standard input closes or Ctrl+C.</summary>
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: ServiceBrokerHost.exe <database entries .json> <port>");
                return 2;
            }
            SqlServerStandIn.SqlServerFactory.Register();
            using (new BrokerHost(File.ReadAllText(args[0]), int.Parse(args[1])))
            {
                Console.WriteLine("PDC Processor listening on http://localhost:" + args[1] + "/ (close standard input or press Ctrl+C to stop)");
                Console.CancelKeyPress += (sender, e) => Environment.Exit(0);
                while (Console.In.ReadLine() != null)
                {
                }
            }
            Environment.Exit(0);
            return 0;
        }
    }
}
