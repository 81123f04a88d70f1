// Stand-in for the server that WBPlugInTC holds its session with, which can't be had here.
// It keeps which sessions are open: Open gives a new id; Close answers 0 for an open one, else 1.
using System.Collections.Generic;

internal static class SessionServer
{
    private static readonly HashSet<int> open = new HashSet<int>();
    private static int last;

    public static int Open()
    {
        lock (open)
        {
            open.Add(++last);
            return last;
        }
    }

    public static int Close(int session)
    {
        lock (open)
        {
            return open.Remove(session) ? 0 : 1;
        }
    }
}
