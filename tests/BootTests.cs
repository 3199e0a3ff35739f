using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void RemoteSettingsLoadOnce()
    {
        Assert.True(LocalDataManager.Instance.isDataLoaded);
        Assert.Equal(1, Game.queuedCalls);
        Assert.Equal("Garage", LocalDataManager.Instance.localizedText("Title"));
        Assert.Equal(3, LocalDataManager.Instance.localData.crossPromotion.thumbs.Count);
    }
}
