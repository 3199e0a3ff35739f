/*
 * Drives the game's controls and view scripts through the host's frames, pointer events, screen
 * sizes and layout pass, then checks the numbers they produce. The cases cover a steering wheel
 * and a knob turned by finger angle, a drag-spun car and camera, a screen-fitting camera, a
 * shadow, flares, props, a reset, layouts, a hit collider, a paged scroll view, a held button, an
 * FPS label and quitting. Fields set inside Host.build are in place before Awake, as the knob test
 * relies on. Tests that change the screen put the 1024 by 600 landscape back in a finally block.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class ControlTests : GameTest
{
    /// <summary>The finger 100 from the origin, the control's centre, at that angle.</summary>
    private static PointerEventData at(int degrees)
    {
        // at(0) is (100, 0) and at(90) is (0, 100), up to float rounding. Angles grow
        // counterclockwise with x to the right and y up.
        float angle = degrees * Mathf.Deg2Rad;
        return new PointerEventData { position = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * 100 };
    }

    /// <summary>Drags the finger around the centre, 10 degrees a frame.</summary>
    private static void turn(IDragHandler control, int from, int to)
    {
        // The loop stops only when a lands exactly on to, so to minus from must be a multiple of
        // 10; equal ends do nothing. Each step sends one drag and runs one frame, so a 90-degree
        // turn takes 9 frames.
        for (int a = from; a != to; )
        {
            a += Math.Sign(to - from) * 10;
            control.OnDrag(at(a));
            Host.run();
        }
    }

    private static SteeringWheelScript wheel()
    {
        // The wheel sits under a Dash parent so the test can later mirror it through that parent's
        // scale. The OnBeginDrag at angle 0 sets where the finger starts, and the turns that
        // follow are measured from there.
        var wheel = Game.ui("Wheel", Game.ui("Dash", null).transform, typeof(SteeringWheelScript)).GetComponent<SteeringWheelScript>();
        wheel.OnBeginDrag(at(0));
        return wheel;
    }

    [Theory]
    [InlineData(1)]
    [InlineData(-1)]
    public void WheelTurnsWithTheFingerStopsAtHalfATurnAndSpringsBack(int way)
    {
        SteeringWheelScript wheel = ControlTests.wheel();
        // Turning the finger 90 degrees counterclockwise (way 1) gives -0.5. The value is the
        // wheel angle over -180, so -1 or 1 means half a turn.
        turn(wheel, 0, 90 * way);
        Assert.Equal(-0.5 * way, wheel.value, 3);
        // The finger goes on to 270 degrees, but the wheel stops at 180, where the value is -way.
        turn(wheel, 90 * way, 270 * way);
        Assert.Equal(-way, wheel.value, 3);
        // Coming back 90 degrees gives -0.5 again, so the travel past the stop was not kept. The
        // wheel follows the finger from the stop, not from 270.
        turn(wheel, 270 * way, 180 * way);
        Assert.Equal(-0.5 * way, wheel.value, 3);
        wheel.OnEndDrag(null);
        // After ten frames the value reads 0, while the wheel's angle springs back by a factor of
        // 0.88 each frame. Starting from 90 degrees, ten frames leave 90 × 0.88^10 ≈ 25.1 degrees,
        // times way.
        Host.run(10);
        Assert.Equal(0, wheel.value);
        Assert.Equal(90 * way * Math.Pow(0.88, 10), Utils.ShortAngleDifDeg(wheel.transform.eulerAngles.z, 0), 2);
        // Grabbed again on a mirrored dashboard, the wheel goes on from where it was.
        wheel.transform.parent.localScale = new Vector3(-1, 1, 1);
        Host.run();
        wheel.OnBeginDrag(at(0));
        Host.run();
        // One more frame brings the angle to 90 × 0.88^11 ≈ 22.1 degrees. Grabbing again then
        // gives -22.1 / 180 ≈ -0.123 times way, the same sign as before the mirror.
        Assert.Equal(-0.5 * way * Math.Pow(0.88, 11), wheel.value, 3);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void KnobTurnsWithinItsLimitsAndTheBarFollows(bool clockwise)
    {
        UICustomKnob knob = null;
        Host.build(() =>
        {
            knob = Game.create<UICustomKnob>();
            knob.knobObject = new GameObject("Dial").transform;
            knob.circularBar = Game.create<Image>();
            knob.cwRotation = clockwise;
            knob.startValue = 0.25f;
            if (clockwise)
            {
                // A value set before Awake wins over startValue.
                knob.startValue = 0.75f;
                knob.value = 0.25f;
            }
        });
        Host.run(1);
        // A value of 0.25 is a quarter turn: 90 degrees counterclockwise, or -90 degrees (shown as
        // 270) when clockwise. The bar fills the same quarter.
        Assert.Equal(clockwise ? 270 : 90, knob.knobObject.eulerAngles.z, 2);
        Assert.Equal(0.25, knob.circularBar.fillAmount, 3);
        int up = clockwise ? -1 : 1; // the way that raises the value
        knob.OnBeginDrag(at(0));
        // Lowering by 180 degrees would be half a turn below 0.25, so the value stops at 0.
        turn(knob, 0, -180 * up);
        Assert.Equal(0, knob.value, 3);
        // Raising by 90 degrees from the stop gives 0.25, so the travel below 0 was dropped, and
        // every 90 degrees is a quarter of the range.
        turn(knob, -180 * up, -90 * up);
        Assert.Equal(0.25, knob.value, 3);
        // A further 450 degrees would reach 1.5, so the value stops at 1. Turning back 90 degrees
        // then leaves 0.75, which the bar shows.
        turn(knob, -90 * up, 360 * up);
        Assert.Equal(1, knob.value, 3);
        turn(knob, 360 * up, 270 * up);
        Assert.Equal(0.75, knob.circularBar.fillAmount, 3);
    }

    [Fact]
    public void DragsSpinTheCarAndTheCameraWhichThenCoast()
    {
        var car = Game.create<RotateCarButton>();
        var view = Game.create<RotateCameraButton>();
        Transform body = car.carTransform = new GameObject("Car").transform;
        Transform target = view.targetTransform = new GameObject("Target").transform;
        Transform eye = view.cameraTransform = new GameObject("Camera").transform;
        eye.localPosition = new Vector3(0, 3, -10);
        view.targetYLimit = new Vector2(1, 5);
        // A 100-pixel drag to the right over 10 frames turns the car to 350 degrees, that is -10
        // degrees for 100 pixels.
        Host.drag(car.gameObject, Vector2.zero, new Vector2(100, 0), 10);
        Assert.Equal(350, body.eulerAngles.y, 2);
        Host.run(1);
        // One frame after the drag the car is still turning, between 2.5 and 4 degrees further.
        Assert.InRange(body.eulerAngles.y, 346, 347.5);
        float yaw = target.eulerAngles.y, height = eye.localPosition.y;
        // Dragging 100 right and 100 up turns the target's yaw by +8 degrees and lowers the camera
        // by 0.5, from 3 to 2.5.
        Host.drag(view.gameObject, Vector2.zero, new Vector2(100, 100), 10);
        Assert.Equal(yaw + 8, target.eulerAngles.y, 2);
        Assert.Equal(height - 0.5, eye.localPosition.y, 3);
        // A 1000-pixel drag down would lift the camera past the top of targetYLimit, so its height
        // stops at 5.
        Host.drag(view.gameObject, Vector2.zero, new Vector2(-100, -1000), 10);
        Assert.Equal(5, eye.localPosition.y, 3);
        // After 600 frames both are still turning each frame, the car by -0.6 degrees and the
        // target by -0.1, in the direction of their last drags. The coasting has not died out
        // within these frames.
        Host.run(600);
        yaw = target.eulerAngles.y;
        float carYaw = body.eulerAngles.y;
        Host.run(1);
        Assert.Equal(-0.6, Utils.ShortAngleDifDeg(body.eulerAngles.y, carYaw), 2);
        Assert.Equal(-0.1, Utils.ShortAngleDifDeg(target.eulerAngles.y, yaw), 2);
    }

    [Fact]
    public void CameraFitsTheScreenAndTurnsOnPortrait()
    {
        CameraResize resize = null;
        Transform sign = null;
        Host.build(() =>
        {
            resize = new GameObject("Camera", typeof(Camera), typeof(CameraResize)).GetComponent<CameraResize>();
            sign = Game.create<RotateOnPortrait>().transform;
            resize.positionLandscape = new Vector2(600, 1);
            resize.minSizeLandscape = new Vector2(0, 5);
            resize.positionPortrait = new Vector2(2048, 0);
        });
        Camera camera = resize.GetComponent<Camera>();
        // In the default 1024 by 600 landscape screen the size matches minSizeLandscape's y of 5.
        Assert.Equal(5, camera.orthographicSize, 3);
        Assert.Equal(2, resize.transform.localPosition.y, 3);
        // The finally block puts the landscape screen back so later tests start from it.
        try
        {
            Host.setScreen(600, 1024);
            Host.run(1);
            // A portrait screen of 600 by 1024 gives a size of 10 × 1024 / 600 ≈ 17.07. Both the
            // camera and the RotateOnPortrait object turn 90 degrees about z.
            Assert.Equal(10 * 1024 / 600f, camera.orthographicSize, 3);
            Assert.Equal(new Vector2(2, 0), (Vector2)resize.transform.localPosition);
            Assert.Equal(90, resize.transform.eulerAngles.z, 2);
            Assert.Equal(90, sign.eulerAngles.z, 2);
        }
        finally
        {
            Host.setScreen(1024, 600);
        }
    }

    [Fact]
    public void CameraCullsShadowAndFlaresFollowPropsResetAndLookRandom()
    {
        var meshes = new[] { new Mesh(), new Mesh() };
        var materials = new[] { new Material("_Color") { name = "Red" }, new Material("_Color") { name = "Blue" } };
        LayerCulling culling = null;
        BlobShadow shadow = null;
        DimFlares lamp = null;
        RandomProps props = null;
        ObjectResetPos barrel = null;
        Host.build(() =>
        {
            culling = new GameObject("Camera", typeof(Camera), typeof(LayerCulling)).GetComponent<LayerCulling>();
            culling.layer1Index = 8;
            culling.layer1Distance = 150;
            Transform car = new GameObject("Car").transform;
            car.localRotation = Quaternion.Euler(10, 30, 0);
            car.localScale = new Vector3(2, 1, 3);
            shadow = new GameObject("Shadow", typeof(Projector), typeof(BlobShadow)).GetComponent<BlobShadow>();
            shadow.transform.SetParent(car);
            lamp = Game.create<DimFlares>();
            lamp.transform.localPosition = new Vector3(0, 0, 14);
            lamp.strength = 2;
            Game.create<LensFlare>().transform.SetParent(lamp.transform);
            props = new GameObject("Prop", typeof(MeshFilter), typeof(Renderer), typeof(RandomTexture), typeof(RandomProps)).GetComponent<RandomProps>();
            props.skins = new[] { new GameObject(), new GameObject(), new GameObject() };
            props.meshes = meshes;
            props.GetComponent<RandomTexture>().materials = materials;
            barrel = new GameObject("Barrel", typeof(Rigidbody), typeof(ObjectResetPos)).GetComponent<ObjectResetPos>();
            barrel.transform.localPosition = Vector3.one;
            barrel.transform.localRotation = Quaternion.Euler(0, 45, 0);
        });
        Host.run(1);
        // Layer 8, named by layer1Index, gets layer1Distance, 150, as its cull distance.
        Assert.Equal(150, culling.GetComponent<Camera>().layerCullDistances[8]);
        shadow.size = new Vector2(4, 1);
        Projector projector = shadow.GetComponent<Projector>();
        // The shadow size is scaled by the car: x by its x scale (4 × 2 = 8) and y by its z scale
        // (1 × 3 = 3). The projector therefore gets 3 as orthographicSize and 8 / 3 as its aspect
        // ratio.
        Assert.Equal(3, projector.orthographicSize, 3);
        Assert.Equal(8 / 3f, projector.aspectRatio, 3);
        // Straight down, turned by the car's yaw alone.
        Assert.Equal(0, Vector3.Angle(new Vector3(0.5f, 0, 0.866f), shadow.transform.rotation * Vector3.up), 1);
        LensFlare flare = lamp.GetComponentsInChildren<LensFlare>()[0];
        // The flare under the lamp starts at brightness 1. Once compareCameraAngle is on and the
        // lamp is yawed to 150 degrees, one frame later the brightness is halved to 0.5.
        Assert.Equal(1, flare.brightness, 3);
        lamp.compareCameraAngle = true;
        lamp.transform.localRotation = Quaternion.Euler(0, 150, 0);
        Host.run(1);
        Assert.Equal(0.5, flare.brightness, 3);
        // Exactly one of the three skins is left active, and the mesh is one of the two given. The
        // material is a copy named like one of the two materials, not the same instance.
        Assert.Single(props.skins, skin => skin.activeSelf);
        Assert.Contains(props.GetComponent<MeshFilter>().mesh, meshes);
        Material look = props.GetComponent<Renderer>().sharedMaterials[0];
        Assert.Contains(materials, material => material.name == look.name && material != look);
        // The barrel is moved, turned and given speed, then disabled and enabled. This restores
        // the pose it had after the build, (1, 1, 1) at yaw 45, and clears the velocity.
        barrel.transform.localPosition = Vector3.zero;
        barrel.transform.localRotation = Quaternion.identity;
        barrel.GetComponent<Rigidbody>().velocity = Vector3.one;
        barrel.gameObject.SetActive(false);
        barrel.gameObject.SetActive(true);
        Assert.Equal(Vector3.one, barrel.transform.localPosition);
        Assert.Equal(45, barrel.transform.eulerAngles.y, 2);
        Assert.Equal(Vector3.zero, barrel.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void DynamicLayoutStacksAndSpacesByOrientation()
    {
        var group = Game.ui("Group", null, typeof(DynamicLayoutGroup)).GetComponent<DynamicLayoutGroup>();
        group.dynamicSpacing = new Vector2(10, 20);
        var a = (RectTransform)Game.ui("A", group.transform).transform;
        var b = (RectTransform)Game.ui("B", group.transform).transform;
        a.sizeDelta = b.sizeDelta = new Vector2(100, 50);
        // In landscape the children sit side by side, 10 apart: 100 + 10 + 100 = 210 wide and 50
        // high. Centred, a is at -55 and b at -105 + 110 + 50 = 55.
        Host.run(1);
        Assert.Equal(new Vector2(210, 50), group.rectTransform.sizeDelta);
        Assert.Equal(new Vector2(55, 0), b.anchoredPosition);
        try
        {
            Host.setScreen(600, 1024);
            // ForceUpdateCanvases lays the group out again without running a frame. In portrait
            // the children stack 20 apart: 50 + 20 + 50 = 120 high, with b at 60 - 70 - 25 = -35.
            Canvas.ForceUpdateCanvases();
            Assert.Equal(new Vector2(100, 120), group.rectTransform.sizeDelta);
            Assert.Equal(new Vector2(0, -35), b.anchoredPosition);
        }
        finally
        {
            Host.setScreen(1024, 600);
        }
    }

    [Fact]
    public void ColliderStretchesOverItsParentByItsOffsets()
    {
        var hit = Game.ui("Hit", null, typeof(UIButtonCollider)).GetComponent<UIButtonCollider>();
        hit.offsetType = UIButtonCollider.OffsetType.Locked;
        hit.lockedOffset = 10;
        // mUpdate is called directly rather than through a frame. With a locked offset of 10, the
        // rect stretches over its parent and reaches 10 beyond it on every side.
        hit.mUpdate();
        RectTransform rect = hit.rectTransform;
        Assert.Equal(Vector2.zero, rect.anchorMin);
        Assert.Equal(Vector2.one, rect.anchorMax);
        Assert.Equal(new Vector2(-10, -10), rect.offsetMin);
        Assert.Equal(new Vector2(10, 10), rect.offsetMax);
        hit.offsetType = UIButtonCollider.OffsetType.Separate;
        hit.xOffset = 5;
        // With separate offsets only xOffset is set, so y stays 0 and the rect reaches 5 beyond
        // its parent only on the left and right.
        hit.mUpdate();
        Assert.Equal(new Vector2(-5, 0), rect.offsetMin);
        Assert.Equal(new Vector2(5, 0), rect.offsetMax);
    }

    [Fact]
    public void ScrollSnapTurnsPagesByDragSwipeButtonsAndBullets()
    {
        GameObject view = null, next = null, prev = null;
        RectTransform content = null;
        var bullets = new Toggle[3];
        Host.build(() =>
        {
            view = Game.ui("View", null, typeof(ScrollRect), typeof(ScrollSnap));
            ((RectTransform)view.transform).sizeDelta = new Vector2(400, 300);
            // As in Unity's scroll view: stretched across the view, 800 wider, pivot at its left edge.
            content = (RectTransform)Game.ui("Content", view.transform).transform;
            content.anchorMin = new Vector2(0, 1);
            content.anchorMax = Vector2.one;
            content.pivot = new Vector2(0, 1);
            // With its anchors stretched across the 400-wide view, the content is 400 + 800 = 1200
            // wide, which is three pages of 400. The stub ScrollRect's range is 800, so page i
            // sits at x = -400 × i.
            content.sizeDelta = new Vector2(800, 300);
            view.GetComponent<ScrollRect>().content = content;
            view.GetComponent<ScrollRect>().vertical = false;
            ScrollSnap snap = view.GetComponent<ScrollSnap>();
            snap.Pagination = Game.ui("Bullets", null);
            snap.NextButton = next = Game.ui("Next", null, typeof(Button));
            snap.PrevButton = prev = Game.ui("Prev", null, typeof(Button));
            for (int i = 0; i < 3; i++)
            {
                Game.ui("Page" + i, content);
                bullets[i] = Game.ui("Bullet" + i, snap.Pagination.transform, typeof(Toggle), typeof(BaseUIButtonScript)).GetComponent<Toggle>();
            }
        });
        Action<int> shows = page =>
        {
            // Sixty frames let the snap movement finish before the position, bullets and button
            // states are checked.
            Host.run(60);
            Assert.Equal(-400 * page, content.anchoredPosition.x, 0);
            for (int i = 0; i < 3; i++)
                Assert.Equal(i == page, bullets[i].isOn);
            Assert.Equal(page > 0, prev.GetComponent<Button>().interactable);
            Assert.Equal(page < 2, next.GetComponent<Button>().interactable);
        };
        shows(0);
        // A 250-pixel drag to the left over 40 frames turns to page 1.
        Host.drag(view, new Vector2(300, 150), new Vector2(50, 150), 40);
        shows(1);
        // A quick 150-pixel swipe to the right in 5 frames, less than half the 400-wide page,
        // still turns back to page 0.
        Host.drag(view, new Vector2(100, 150), new Vector2(250, 150), 5);
        shows(0);
        Host.click(next);
        shows(1);
        Host.click(next);
        shows(2);
        // On the last page a swipe to the left leaves the page unchanged, and Next is already not
        // interactable.
        Host.drag(view, new Vector2(300, 150), new Vector2(50, 150), 5);
        shows(2);
        Host.click(prev);
        shows(1);
        // Clicking the first bullet's toggle turns to page 0.
        Host.click(bullets[0].gameObject);
        shows(0);
    }

    [Fact]
    public void PressedBetweenPointerDownAndUpOrDisable()
    {
        var button = Game.ui("Gas", null, typeof(IsPressedButton)).GetComponent<IsPressedButton>();
        // Reads the non-public isPressed field by reflection.
        Func<bool> pressed = () => (bool)typeof(IsPressedButton).GetField("isPressed", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(button);
        Host.pointerDown(button.gameObject);
        Assert.True(pressed());
        Host.pointerUp(button.gameObject);
        Assert.False(pressed());
        Host.pointerDown(button.gameObject);
        // Disabling the component while it is held clears the pressed state without any pointer-up
        // event.
        button.enabled = false;
        Assert.False(pressed());
    }

    [Fact]
    public void FpsCounterShowsTheRateEveryHalfSecond()
    {
        var text = Game.ui("Fps", null, typeof(Text), typeof(FpsCounter)).GetComponent<Text>();
        // Twenty-nine frames show nothing; the 30th brings the first half-second reading, 60.00
        // FPS in green.
        Host.run(29);
        Assert.Equal("", text.text);
        Host.run(1);
        Assert.Equal("60.00 FPS", text.text);
        Assert.Equal(Color.green, text.color);
    }

    [Fact]
    public void ExitQuitsAndThePlayerDataIsSaved()
    {
        var panel = Game.create<ExitPanel>();
        // The prefs file is deleted first, so the check below shows that the exit wrote it.
        File.Delete(Host.playerPrefsPath);
        panel.Invoke("exitClick", 0.1f);
        int frame = Host.frameCount;
        Host.run(60);
        // exitClick runs 0.1 s later, about 6 frames at 60 a second. The frame count stops 6 or 7
        // past the start although 60 frames were asked for, so quitting ends the run.
        Assert.InRange(Host.frameCount, frame + 6, frame + 7);
        Assert.True(File.Exists(Host.playerPrefsPath));
    }
}
