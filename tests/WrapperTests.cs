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
}
