// Stand-in for the TBK heat meter: starts it (see TbkMeter.cs) with its sample table:
//   dotnet run --project stubs/TbkDeviceStandIn -- <port>
using System;
using System.Threading;

namespace TbkDeviceStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var meter = TbkMeter.CreateSample();
            int port = meter.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
            Console.WriteLine($"TBK meter stand-in (module 8002, serial 1234, address {meter.NetworkAddress}) on 127.0.0.1:{port}; Ctrl+C stops it.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
