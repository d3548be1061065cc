// Stand-in for the maker's logging library (Rendario.Logging), which can't be had here:
// only the calls the factory makes, each writing one line to the console's error stream.
using System;

namespace Rendario.Logging
{
    public static class Log
    {
        public static void Write(string message, string category, string source)
        {
            Console.Error.WriteLine("[{0}] {1}: {2}", category, source, message);
        }

        public static void WriteException(string message, string category, string source, Exception exception)
        {
            Console.Error.WriteLine("[{0}] {1}: {2} {3}: {4}", category, source, message, exception.GetType().FullName, exception.Message);
        }
    }
}
