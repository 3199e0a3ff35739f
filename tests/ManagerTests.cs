/*
 * Tests the data, localization and sound singletons reached through their Instance properties.
 * Private start-up methods, Start and CustomAwake, are invoked by reflection to replay loading and
 * first runs. Each test puts back what it changes, such as the title id, the player prefs path,
 * the language or hasInstance, before asserting. That way a failing assertion still leaves the
 * shared singletons as the next test expects them.
 */
using System.Reflection;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ManagerTests : GameTest
{
    private LocalDataManager data => LocalDataManager.Instance;
    private BaseDataManager manager => BaseDataManager.Instance;

    [Fact]
    public void QueuedCallersRunOnceWhenTheLoadEnds()
    {
        data.isDataLoaded = false;
        int calls = 0, nested = 0;
        // While nothing is loaded the callback is queued; inside it a second request is made,
        // which by then runs at once, so nested ends at 1.
        data.getLocalData(() => { calls++; data.getLocalData(() => nested++); });
        // Captured before Start to show that queued callers are not called early.
        int before = calls;
        // Start is private and is invoked by reflection to begin the load that releases the queue.
        typeof(LocalDataManager).GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(data, null);
        data.mUpdate(() => { });
        Assert.Equal(0, before);
        Assert.True(data.isDataLoaded);
        Assert.Equal(1, calls);
        Assert.Equal(1, nested);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AFailedRequestParsesThePersistedCopy(bool persisted)
    {
        PersistentObjectData player = manager.persistentObject;
        string copy = player.localDataString;
        if (!persisted)
            player.localDataString = null;
        // An unknown title id makes the request fail, so mUpdate falls back to the player's
        // localDataString; with that string null, no texts are parsed and Title reads "".
        PlayFabSettings.TitleId = "NONE";
        bool done = false;
        data.mUpdate(() => done = true);
        string title = data.localizedText("Title");
        // Restored and refreshed before asserting, so later tests see the normal texts.
        PlayFabSettings.TitleId = Game.TitleId;
        player.localDataString = copy;
        data.mUpdate(() => { });
        Assert.True(done);
        Assert.Equal(persisted ? "Garage" : "", title);
    }

    [Fact]
    public void PlayerDataIsCreatedOnTheFirstRunAndRestoredLater()
    {
        PersistentObjectData kept = manager.persistentObject;
        string prefs = Host.playerPrefsPath;
        MethodInfo awake = typeof(BaseDataManager).GetMethod("CustomAwake", BindingFlags.NonPublic | BindingFlags.Instance);
        // A new prefs file makes CustomAwake see a first run, and the Spanish system language is
        // expected to become the player's language.
        Host.playerPrefsPath = prefs + ".new";
        Host.systemLanguage = SystemLanguage.Spanish;
        awake.Invoke(manager, null);
        PersistentObjectData first = manager.persistentObject;
        first.coins += 5;
        // Pausing is expected to save the player, so the second CustomAwake restores the extra
        // coins and counts session 2.
        Host.pause(true);
        awake.Invoke(manager, null);
        PersistentObjectData later = manager.persistentObject;
        // Restored before the assertions so a failure cannot leave the test player in place.
        manager.persistentObject = kept;
        Host.playerPrefsPath = prefs;
        Host.systemLanguage = SystemLanguage.English;
        Assert.Equal(DeviceIdGenerator.deviceUniqueIdentifier, first.deviceUniqueIdentifier);
        Assert.Equal(30, first.diamonds);
        Assert.Equal(1, first.sessionNumber);
        Assert.Equal("Spanish", later.currentLanguage);
        // 255 is the first run's coins plus the 5 added above.
        Assert.Equal(255, later.coins);
        Assert.Equal(2, later.sessionNumber);
    }

    [Fact]
    public void LocalizedTextsFollowTheCurrentLanguage()
    {
        LocalizationElement element = null;
        Host.build(() =>
        {
            element = Game.ui("Title", null, typeof(Text), typeof(LocalizationElement)).GetComponent<LocalizationElement>();
            element.key = "Title";
            // Set inside the build so the element's first fill already shows the uppercase text.
            element.uppercase = true;
        });
        Text text = element.GetComponent<Text>();
        string filled = text.text;
        // Prefix and suffix wrap the translated text, giving "< " + "TALLER" + "!".
        element.prefix = "< ";
        element.sufix = "!";
        manager.persistentObject.currentLanguage = "Spanish";
        element.updateText();
        manager.persistentObject.currentLanguage = "English";
        string spanish = text.text;
        text.text = "Garage";
        // With no data manager, updateKey is expected to keep the key even though the text now
        // reads Garage.
        BaseDataManager.hasInstance = false;
        element.updateKey();
        BaseDataManager.hasInstance = true;
        Assert.Equal("GARAGE", filled);
        Assert.Equal("< TALLER!", spanish);
        Assert.Equal("Title", element.key);
    }

    [Fact]
    public void AMissingKeyOrLanguageGivesAnEmptyText()
    {
        PersistentObjectData player = manager.persistentObject;
        // An unknown key, a key with no Spanish entry and an unknown language each give an empty
        // string.
        string missingKey = data.localizedText("Missing");
        player.currentLanguage = "Spanish";
        string englishOnly = data.localizedText("Play");
        player.currentLanguage = "French";
        string missingLanguage = data.localizedText("Title", true);
        player.currentLanguage = "English";
        BaseDataManager.hasInstance = false;
        // localizedText still answers in English with hasInstance false, while an unknown text
        // gives no key.
        string english = data.localizedText("Title"), noKey = data.localizedKey("Nope");
        BaseDataManager.hasInstance = true;
        Assert.Equal("", missingKey + englishOnly + missingLanguage + noKey + data.localizedKey("Garage"));
        Assert.Equal("Garage", english);
    }

    [Fact]
    public void SoundSettingsAreKeptAndApplied()
    {
        SoundManager sound = SoundManager.Instance;
        AudioController audio = Object.FindObjectOfType<AudioController>();
        PersistentObjectData player = manager.persistentObject;
        // The ambient track is expected to be playing from start-up.
        Assert.True(AudioController.IsPlaying("AmbientTrack"));
        // Turning music off stores 0 both in the player's data and in the AmbientMusic category.
        sound.musicEnabled = false;
        Assert.Equal(0f, player.musicVolume);
        Assert.Equal(0f, audio.categoryVolumes["AmbientMusic"]);
        AudioController.Stop("AmbientTrack", 0);
        // Setting a volume restarts the track stopped just above.
        sound.musicVolume = 0.5f;
        Assert.True(AudioController.IsPlaying("AmbientTrack"));
        sound.soundEnabled = false;
        // Pausing mutes music, and restoreMusic brings back the stored 0.5, while the Sound
        // category stays at 0 because sound is off.
        sound.pauseAllMusic();
        Assert.Equal(0f, audio.categoryVolumes["AmbientMusic"]);
        sound.restoreMusic();
        Assert.Equal(0.5f, audio.categoryVolumes["AmbientMusic"]);
        Assert.Equal(0f, audio.categoryVolumes["Sound"]);
        sound.musicEnabled = sound.soundEnabled = true;
        Assert.Equal(1f, player.soundVolume);
        GameObject button = null;
        Host.build(() =>
        {
            button = Game.ui("Button", null, typeof(ButtonSound), typeof(PlayMusicOnEnable));
            button.GetComponent<PlayMusicOnEnable>().audioID = "Engine";
        });
        // The click plays Click through ButtonSound, PlayMusicOnEnable has Engine playing, and
        // disabling the object stops Engine.
        Host.click(button);
        bool played = AudioController.IsPlaying("Engine") && AudioController.IsPlaying("Click");
        AudioController.Stop("Click", 0);
        button.SetActive(false);
        Assert.True(played);
        Assert.False(AudioController.IsPlaying("Engine"));
    }
}
