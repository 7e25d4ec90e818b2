/*
 * Checks the plugin lifecycle: creating with a name starts a thread that keeps running until the
 * run flag is cleared, while an empty name returns -1.
 */
using PluginLibrary;
using Xunit;

public class PluginTests
{
    [Fact]
    public void CreatesRunsAndStopsThread()
    {
        var plugin = new PluginTrioBASIC();
        Assert.Equal(0, plugin.Plugin_Create("TrioBASIC", default, out var info));
        Assert.Equal("TrioBASIC", info.Name);
        // A false Join means the thread is still running after 300 ms.
        Assert.False(plugin.Plugin_Thread.Join(300));
        plugin.Plugin_ThreadRun = 0;
        Assert.True(plugin.Plugin_Thread.Join(1000));
        Assert.Equal(-1, new PluginTrioBASIC().Plugin_Create("", default, out _));
    }
}
