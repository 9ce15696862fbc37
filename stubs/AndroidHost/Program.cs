// Stand-in: the host program that plays the phone for the GameTube app: it starts the app and reads one command
// per line from stdin (see PhoneHost), printing what the phone shows, until "quit" or the end of its input.
using System;

namespace AndroidHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            PhoneHost tHost = new PhoneHost();
            Console.Write(tHost.Start());
            string tLine;
            while (!tHost.Quit && (tLine = Console.ReadLine()) != null)
            {
                Console.Write(tHost.Run(tLine));
            }
            if (!tHost.Quit)
            {
                Console.Write(tHost.Run("quit"));
            }
            return 0;
        }
    }
}
