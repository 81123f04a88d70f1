/*
 * Checks that the wrapper's Logout returns 0 on its first call and nonzero on a repeat, and that
 * Logout after a double Dispose throws.
 */
using System;
using Teamcenter.MELMEDEX;
using Xunit;

public class WrapperTests
{
    [Fact]
    public void LogoutEndsTheSessionOnlyOnce()
    {
        using (var wrapper = new WBPlugInTCWrapper())
        {
            Assert.Equal(0, wrapper.Logout());
            Assert.NotEqual(0, wrapper.Logout());
        }
    }

    [Fact]
    public void DisposeTwiceLeavesNoNativeObject()
    {
        var wrapper = new WBPlugInTCWrapper();
        wrapper.Dispose();
        wrapper.Dispose();
        // Calling Dispose twice must not throw; only Logout fails afterward.
        Assert.Throws<NullReferenceException>(() => wrapper.Logout());
    }
}
