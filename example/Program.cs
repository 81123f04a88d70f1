using System;
using Teamcenter.MELMEDEX;

// Does the host's part: creates the wrapper, logs out twice and disposes it.
internal static class Program
{
    private static void Main()
    {
        using (var wrapper = new WBPlugInTCWrapper())
        {
            Console.WriteLine(wrapper.Logout());
            Console.WriteLine(wrapper.Logout());
        }
    }
}
