// Stand-in: the host program that plays the phone for the GameTube app (see ../../README.md).
namespace AndroidHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            return 0;
        }
    }
}
