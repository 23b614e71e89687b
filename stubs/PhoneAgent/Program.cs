// Stands in for the phone-side agent app: a console entry point that serves a phone data folder until idle.
// Usage: mono PhoneAgent.exe <phone data folder> [idle seconds]
using System;
using System.Threading;

namespace PhoneAgentStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (PhoneAgent agent = new PhoneAgent(args[0], TimeSpan.FromSeconds(args.Length > 1 ? int.Parse(args[1]) : 300)))
            {
                agent.Start();
                Console.WriteLine("phone agent control port " + agent.ControlPort);
                agent.Stopped.WaitOne();
            }
        }
    }
}
