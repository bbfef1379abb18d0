using System;
using System.Text;

namespace Host
{
    /// <summary>Starts the app in the Start scene and runs the commands typed on standard input, one a line.</summary>
    public static class Program
    {
        public static void Main()
        {
            Console.OutputEncoding = Console.InputEncoding = Encoding.UTF8;
            var app = new App();
            Console.Write(app.TakeOutput());
            string line;
            while (!app.Quit && (line = Console.ReadLine()) != null)
                Console.Write(app.Run(line));
        }
    }
}
