// The start: builds the game's scenes under the engine stand-in, then reads the user's actions from standard input, one
// a line (see the README), and prints what the game logs and what `screen` shows.
using System;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            Session.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string output;
                try
                {
                    output = Session.Run(line);
                }
                catch (Exception e)
                {
                    output = "cannot do \"" + line + "\": " + (e.InnerException ?? e).Message + "\n";
                }
                if (output == null)
                    break;
                Console.Write(output);
            }
        }
    }
}
