/*
 * Checks that boot leaves the local data loaded, with the localized title, three promotion thumbs,
 * the ad code and a saved copy, and Game.queuedCalls at one. A later getLocalData calls back once,
 * and mUpdate restores the app name without raising that count.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void RemoteSettingsLoadOnce()
    {
        LocalDataManager data = LocalDataManager.Instance;
        Assert.True(data.isDataLoaded);
        Assert.Equal(1, Game.queuedCalls);
        Assert.Equal("Garage", data.localizedText("Title"));
        Assert.Equal(3, data.localData.crossPromotion.thumbs.Count);
        Assert.Equal("222", data.localData.adCodes.unityAds.platformValue);
        Assert.Contains("\"Garage\"", BaseDataManager.Instance.persistentObject.localDataString);
        int calls = 0;
        data.getLocalData(() => calls++);
        Assert.Equal(1, calls);
        data.localData.appName = "Old";
        data.mUpdate(() => calls++);
        Assert.Equal(2, calls);
        Assert.Equal("Test Game", data.localData.appName);
        Assert.Equal(1, Game.queuedCalls);
    }
}
