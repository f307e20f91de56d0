using GooglePlayGames.BasicApi;
using Xunit;

public class GameTests
{
    [Fact]
    public void StatusAboveZeroIsSuccess()
    {
        Assert.True(CommonTypesUtil.StatusIsSuccess(ResponseStatus.Success));
        Assert.False(CommonTypesUtil.StatusIsSuccess(ResponseStatus.Failure));
    }
}
