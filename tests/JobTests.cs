using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    [Fact]
    public void Job24_HiddenTextRoundTrips()
    {
        var manager = EncryptManager.getInstance();
        var text = "a new line, 0-9 é";
        Assert.NotEqual(text, manager.encode(text));
        Assert.Equal(text, manager.decode(manager.encode(text)));
    }
}
