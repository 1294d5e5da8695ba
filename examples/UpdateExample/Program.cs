using System;

namespace UpdateExample
{
    /// <summary>
    /// Checks the update server (the first argument, else UpdateServerAdress in App.config); the
    /// library's own message boxes ask and report.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            SquirrelReleaseHelper.SquirrelReleaseHelper.CheckAndUpdate(args.Length > 0 ? args[0] : null);
            Console.WriteLine("Checking for updates; press Enter to quit.");
            Console.ReadLine();
        }
    }
}
