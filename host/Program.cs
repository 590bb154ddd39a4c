using System;

namespace GameHost
{
    public static class Program
    {
        /// <summary>Loads the main menu and runs its first frame, then runs one command per line of standard input.</summary>
        public static void Main()
        {
            Host.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
                if (!Host.Run(line)) break;
        }
    }
}
