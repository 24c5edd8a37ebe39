// Stand-in for the Windows shell (Shell32.Shell / ShellClass, a COM host this machine lacks):
// Open and Explore only say on standard output which folder or address they were asked to show.
using System;

namespace Shell32
{
    public interface Shell
    {
        void Open(object vDir);
        void Explore(object vDir);
    }

    public class ShellClass : Shell
    {
        public void Open(object vDir)
        {
            Console.WriteLine("Shell: open " + vDir);
        }

        public void Explore(object vDir)
        {
            Console.WriteLine("Shell: explore " + vDir);
        }
    }
}
