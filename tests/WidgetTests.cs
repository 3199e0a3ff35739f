/*
 * Tests small UI widgets: a selector, a fill bar, frame animation, loading dots, toggles,
 * container buttons, object groups, an alpha and scale setter, and a dynamic table. Each test
 * builds the widget on a UI object, sets its public fields and drives it by property sets, clicks
 * or frame runs. It then compares active states, texts or sprites. textures is a helper that
 * ServiceTests also uses.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class WidgetTests : GameTest
{
    public static Texture2D[] textures(int count)
    {
        // Sizes 1 to count make every texture a distinct object, so Assert.Same can tell the
        // frames apart.
        return Enumerable.Range(1, count).Select(i => new Texture2D(i, i)).ToArray();
    }

    [Theory]
    [InlineData(true, "C")]
    [InlineData(false, "A")]
    public void SelectorStepsCircularOrClamped(bool circular, string first)
    {
        SimpleSelector selector = null;
        int changes = 0;
        Host.build(() =>
        {
            selector = Game.ui("Selector", null, typeof(SimpleSelector)).GetComponent<SimpleSelector>();
            selector.nextButton = Game.ui("Next", selector.transform, typeof(BaseUIButtonScript)).GetComponent<BaseUIButtonScript>();
            selector.prevButton = Game.ui("Prev", selector.transform, typeof(BaseUIButtonScript)).GetComponent<BaseUIButtonScript>();
            selector.title = ServiceTests.text("Title", selector);
            selector.textOptions = new[] { "A", "B", "C" };
            selector.icon = Game.ui("Icon", selector.transform, typeof(Image), typeof(ImageArray)).GetComponent<ImageArray>();
            selector.icon.textures = textures(3);
            selector.isCircular = circular;
            selector.onChange = new UnityEvent();
            selector.onChange.AddListener(() => changes++);
        });
        // From A, going back wraps to C when circular and stays at A when clamped; three nexts
        // then end at C in both cases (C→A→B→C or A→B→C→C).
        Host.click(selector.prevButton.gameObject);
        Assert.Equal(first, selector.title.text);
        for (int i = 0; i < 3; i++)
            Host.click(selector.nextButton.gameObject);
        Assert.Equal("C", selector.title.text);
        Assert.Same(selector.icon.textures[2], selector.icon.GetComponent<Image>().sprite.texture);
        Assert.Equal(5, changes);
    }

    [Fact]
    public void FillBarClampsItsValue()
    {
        FillBar bar = Game.create<FillBar>();
        bar.target = bar.gameObject.AddComponent<Image>();
        // 1.3 is clamped to 1 and -1 to 0.
        bar.value = 1.3f;
        Assert.Equal(1, bar.target.fillAmount);
        bar.value = -1;
        Assert.Equal(0, bar.target.fillAmount);
    }

    [Fact]
    public void FramesPlayToTheEndOrLoop()
    {
        FramesAnimationUI frames = Game.ui("Frames", null, typeof(Image), typeof(FramesAnimationUI)).GetComponent<FramesAnimationUI>();
        frames.textures = textures(3);
        // With no delay each frame advances one texture, so 3 frames reach the last one, and 2
        // more change nothing and call the end only once.
        frames.delay = 0;
        frames.loop = false;
        int ends = 0;
        frames.play(true, () => ends++);
        Host.run(3);
        Image image = frames.GetComponent<Image>();
        Sprite last = image.sprite;
        Host.run(2);
        Assert.Equal(1, ends);
        Assert.Same(last, image.sprite);
        Assert.Same(frames.textures[2], last.texture);
        frames.loop = true;
        // Playing backwards from the last frame goes 2→1→0 and then wraps back to 2 because of
        // loop.
        frames.play(false);
        Host.run(1);
        Assert.Same(frames.textures[1], image.sprite.texture);
        Host.run(1);
        Assert.Same(frames.textures[0], image.sprite.texture);
        Host.run(1);
        Assert.Same(frames.textures[2], image.sprite.texture);
    }

    [Fact]
    public void LoadingLightsOneMoreDotAtATime()
    {
        LoadingAnimation loading = null;
        Host.build(() =>
        {
            loading = Game.create<LoadingAnimation>();
            loading.points = new[] { Game.ui("Dot1", loading.transform), Game.ui("Dot2", loading.transform), Game.ui("Dot3", loading.transform) };
        });
        loading.StartAnimation();
        Assert.Equal(new[] { true, false, false }, loading.points.Select(p => p.activeSelf));
        // After 10 frames a second dot is lit, and stopping is expected to light every dot.
        Host.run(10);
        Assert.Equal(new[] { true, true, false }, loading.points.Select(p => p.activeSelf));
        loading.StopAnimation();
        Host.run(20);
        Assert.All(loading.points, p => Assert.True(p.activeSelf));
    }

    [Fact]
    public void ToggleShowsOneGroupAndHidesTheOther()
    {
        GameObject toggle = null, on = null, off = null;
        Host.build(() =>
        {
            toggle = Game.ui("Toggle", null, typeof(Toggle), typeof(CustomToggleElements));
            toggle.GetComponent<CustomToggleElements>().activeObjects = new[] { on = Game.ui("On", null) };
            toggle.GetComponent<CustomToggleElements>().disabledObjects = new[] { off = Game.ui("Off", null) };
        });
        // Before the click the toggle is off: the on group is hidden and the off group is shown.
        Assert.False(on.activeSelf || !off.activeSelf);
        Host.click(toggle);
        Assert.True(on.activeSelf && !off.activeSelf);
    }

    [Fact]
    public void ContainerButtonActivatesOneItem()
    {
        SimpleContainerButton button = Game.create<SimpleContainerButton>();
        button.items = new[] { Game.ui("Item0", null), Game.ui("Item1", null) };
        button.activeItemIndex = 0;
        Assert.Equal(new[] { true, false }, button.items.Select(i => i.activeSelf));
        // 5 is past the two items, and the last item is the one activated.
        button.activeItemIndex = 5;
        Assert.Equal(new[] { false, true }, button.items.Select(i => i.activeSelf));
    }

    [Fact]
    public void GroupsSetWhichObjectsAreActive()
    {
        GameObjectGroup group = null;
        EnableGameObjects enabler = null;
        GameObject hidden = null;
        Host.build(() =>
        {
            GameObject root = Game.ui("Root", null, typeof(GameObjectGroup), typeof(EnableGameObjects), typeof(SetDisabledChildren));
            group = root.GetComponent<GameObjectGroup>();
            group.gameObjects = new[] { Game.ui("A", null), Game.ui("B", null) };
            enabler = root.GetComponent<EnableGameObjects>();
            enabler.gObjects = new[] { Game.ui("Shown", null) };
            enabler.gObjects[0].SetActive(false);
            root.GetComponent<SetDisabledChildren>().childrenGameObjects = new[] { hidden = Game.ui("Hidden", null) };
        });
        // EnableGameObjects shows its objects on enable and hides them on disable, and
        // SetDisabledChildren hides its children at start.
        Assert.True(enabler.gObjects[0].activeSelf);
        Assert.False(hidden.activeSelf);
        enabler.enabled = false;
        Assert.False(enabler.gObjects[0].activeSelf);
        group.index = 1;
        Assert.Equal(new[] { false, true }, group.gameObjects.Select(g => g.activeSelf));
    }

    [Fact]
    public void AlphaAndScaleAreSetOnWakeAndEnable()
    {
        SetAlpha setAlpha = null;
        Material shared = new Material("_Color");
        // The shared color's alpha is 0.5, and SetAlpha is expected to scale it by its alpha: 0.5
        // × 0.4 = 0.2 on the instance material.
        shared.SetColor("_Color", new Color(1, 0, 0, 0.5f));
        Host.build(() =>
        {
            GameObject faded = Game.ui("Faded", null, typeof(AlphaCollector), typeof(SetAlpha), typeof(Image), typeof(Renderer));
            faded.GetComponent<Renderer>().sharedMaterials = new[] { shared };
            setAlpha = faded.GetComponent<SetAlpha>();
            setAlpha.alpha = 0.4f;
            setAlpha.scale = 0.5f;
            setAlpha.setScale = true;
        });
        Image image = setAlpha.GetComponent<Image>();
        Material material = setAlpha.GetComponent<Renderer>().materials[0];
        Assert.Equal(0.4f, image.color.a);
        Assert.Equal(0.5f, setAlpha.transform.localScale.x);
        Assert.Equal(new Color(1, 0, 0, 0.2f), material.GetColor("_Color"));
        image.color = Color.white;
        // Disabling and enabling again reapplies the 0.4 alpha over the white set just before.
        setAlpha.gameObject.SetActive(false);
        setAlpha.gameObject.SetActive(true);
        Assert.Equal(0.4f, image.color.a);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TableGrowsAndShrinksFromItsTemplate(bool inside)
    {
        UIDynamicTable table = Game.ui("Table", null, typeof(UIDynamicTable)).GetComponent<UIDynamicTable>();
        // The template sits either under the table or outside it; clones are named element00,
        // element01 and so on.
        table.element = Game.ui("Row", inside ? table.transform : null);
        table.number = 3;
        Assert.Equal(new[] { "element00", "element01", "element02" }, table.elementsList.Select(e => e.name));
        table.number = 1;
        Assert.Single(table.elementsList);
        table.number = 0;
        Assert.Empty(table.elementsList);
        // At zero rows only the template is left under the table, when it was placed there.
        Assert.Equal(inside ? 1 : 0, table.transform.childCount);
        table.number = 2;
        Assert.Equal(2, table.transform.childCount);
    }
}
