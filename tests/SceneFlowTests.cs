/*
 * Drives the preloaders that open the game and the TransitionManager cover that hides a scene
 * load. Time is advanced with Host.run and Host.runSeconds, and the state of each phase is stored
 * in a bool. All of them are asserted together at the end, after the cover has finished.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneFlowTests : GameTest
{
    private TransitionManager manager => TransitionManager.Instance;

    [Fact]
    public void TheCoverHidesTheSceneLoadUntilSettingsArrive()
    {
        PreloaderSimpleTween preloader = null;
        Host.build(() =>
        {
            preloader = Game.create<PreloaderSimpleTween>();
            preloader.logo = Game.ui("Logo", preloader.transform);
            preloader.logo.SetActive(false);
        });
        Transition cover = manager.transition;
        GameObject[] dots = cover.loadGameObject.GetComponent<LoadingAnimation>().points;
        EventSystem events = EventSystemCustomManager.Instance.GetComponent<EventSystem>();
        Host.run();
        // After one frame the logo shows and no transition has started.
        bool shown = preloader.logo.activeSelf && !manager.isLocked;
        Host.runSeconds(2.05f);
        // By 2.05 s the preloader has started a transition: input is off, the cover's back is
        // shown and only the first loading dot is lit.
        bool covered = manager.isLocked && !events.enabled && cover.backGameObject.activeInHierarchy && dots[0].activeSelf && !dots[1].activeSelf;
        manager.navigateToScene("Missing");
        // Marking the data unloaded holds the cover after the load: the preloader object is gone,
        // but the cover stays.
        LocalDataManager.Instance.isDataLoaded = false;
        Host.runSeconds(0.6f);
        bool waiting = !preloader && cover.gameObject.activeSelf;
        // Hiding dot 2 lets stopped see the loading animation light every dot when it stops.
        dots[1].SetActive(false);
        // Once the data counts as loaded, the cover ends within 0.2 s, the lock is released and
        // the event system is enabled again.
        LocalDataManager.Instance.isDataLoaded = true;
        Host.run();
        bool stopped = dots[1].activeSelf;
        Host.runSeconds(0.2f);
        Assert.True(shown && covered && waiting && stopped && events.enabled);
        Assert.False(manager.isLocked || cover.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheOtherPreloadersMoveOnToTheNextScene(bool web)
    {
        GameObject start = null;
        Host.build(() =>
        {
            if (web)
            {
                start = Game.ui("Play", null, typeof(Button), typeof(WebPreloader));
                start.GetComponent<Button>().onClick.AddListener(start.GetComponent<WebPreloader>().clickPlay);
                return;
            }
            start = Game.ui("Frames", null, typeof(Image), typeof(FramesAnimationUI), typeof(SimpleAnimationPreloader));
            FramesAnimationUI frames = start.GetComponent<FramesAnimationUI>();
            frames.textures = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
            frames.delay = 0.5f;
            frames.loop = false;
            start.GetComponent<SimpleAnimationPreloader>().animationObject = frames;
        });
        // The frames preloader plays two 0.5 s frames without looping, and the web one waits for
        // its click, so neither has locked by 0.9 s.
        Host.runSeconds(0.9f);
        Assert.False(manager.isLocked);
        if (web)
            Host.click(start);
        Host.runSeconds(0.3f);
        // 0.3 s later a transition is running; a second after that, scene 2 is active and the
        // preloader object is destroyed.
        Assert.True(manager.isLocked);
        Host.runSeconds(1);
        Assert.False(start || manager.isLocked);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        manager.nextScene();
        Assert.False(manager.isLocked);
    }
}
