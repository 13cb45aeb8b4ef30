/*
 * Checks the gallery scene from input to result. Every test starts it with Play.Gallery, with a
 * headset when vr is true. Each then plays a script through Play.Lines, where a line names a
 * KeyCode member or starts with click, slide, wait, wheel, up or down followed by a name or a
 * number. The assertions read objects found by name through Play.Obj and Play.Get, or fields of
 * Play.Control. Nothing here is drawn or simulated, so the checks look at names, active flags,
 * texts, transform values and component fields. State carries over between Lines calls inside a
 * test, so the order of the lines is part of each test.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GalleryTests
{
    [Fact]
    public void StartShowsTheDesktopViewAndTheFirstModel()
    {
        Play.Gallery();
        Canvas canvas = Play.Get<Canvas>("GalleryUI");
        // Without a headset the canvas is expected to render in camera space through the object
        // named Camera and to expand to the screen; the headset test expects world space,
        // RaycastCamera and shrink instead.
        Assert.Equal((RenderMode.ScreenSpaceCamera, "Camera"), (canvas.renderMode, canvas.worldCamera.name));
        Assert.Equal(CanvasScaler.ScreenMatchMode.Expand, Play.Get<CanvasScaler>("GalleryUI").screenMatchMode);
        Assert.True(Play.Get<MeshRenderer>("Socket").enabled);
        Assert.False(Play.Obj("PivotInfo").activeSelf || Play.Obj("EditPivot").activeSelf || Play.Obj("RightSidebar").activeSelf);
        Assert.Equal("Raptor_Male_Small(Clone)", Play.Control.GoCurrentModel.name);
        Assert.Equal(Play.Obj("SpawnPoint").transform.position, Play.Control.GoCurrentModel.transform.position);
        Assert.Equal(("Raptor", "Male"), (Play.Get<Text>("ModelName").text, Play.Get<Text>("GenderText").text));
    }

    [Fact]
    public void WithAHeadsetTheCanvasIsInWorldSpaceInFrontOfTheRig()
    {
        Play.Gallery(vr: true);
        Canvas canvas = Play.Get<Canvas>("GalleryUI");
        Assert.Equal((RenderMode.WorldSpace, "RaycastCamera"), (canvas.renderMode, canvas.worldCamera.name));
        Assert.Equal(CanvasScaler.ScreenMatchMode.Shrink, Play.Get<CanvasScaler>("GalleryUI").screenMatchMode);
        Assert.Equal((new Vector3(0, -15, 30), 0.075f), (canvas.transform.localPosition, canvas.transform.localScale.x));
    }

    /// <summary>
    /// There is one row per model index, and the tag the model carries picks the turntable distance
    /// and the target height: model 2, tagged ModelHuge, gives 80 and 8, while the untagged model 3
    /// falls back to a distance of 60 with a height of 4.5.
    /// </summary>
    [Theory]
    [InlineData(0, "ModelSmall", 40, 4.5f)]
    [InlineData(1, "ModelMedium", 60, 5)]
    [InlineData(2, "ModelHuge", 80, 8)]
    [InlineData(3, "Untagged", 60, 4.5f)]
    public void EachSizeTagSetsTheTurntableDistanceAndTheTargetHeight(int model, string tag, float distance, float height)
    {
        Play.Gallery();
        Play.Lines("Alpha1", "click Model" + model, "wait 0.2");
        Turntable turntable = Play.Get<Turntable>("TurntableRig");
        Assert.Equal(tag, Play.Control.GoCurrentModel.tag);
        Assert.Equal((distance, distance), (turntable.maxDistance, turntable.desiredDistance));
        // The height is compared to three decimal places, since world positions come out of float
        // transform arithmetic.
        Assert.Equal(height, Play.Control.GoTargetPoint.position.y, 3);
    }

    [Fact]
    public void PreviousAndKeyOneWrapAroundAndTheOldModelGoes()
    {
        Play.Gallery();
        // With the first model shown, Previous wraps to the last one, the Blob model that is index
        // 3 in the size theory.
        Play.Lines("Alpha1", "click Previous");
        Assert.Equal("Blob_Plain_Unsized(Clone)", Play.Control.GoCurrentModel.name);
        Play.Lines("Alpha1", "wait 0.2");
        // After the wait exactly one model clone must remain. The filter counts only clones that
        // have a Rigidbody in their tree, as the models do.
        Assert.Equal("Raptor_Male_Small(Clone)", Assert.Single(EngineHost.SceneObjects, g => g.name.EndsWith("(Clone)") && g.GetComponentInChildren<Rigidbody>() != null).name);
    }

    [Fact]
    public void TabAndTheGenderButtonsSwapBetweenMaleAndFemale()
    {
        Play.Gallery();
        Play.Lines("Tab");
        Assert.Equal(("Raptor_Female_Small(Clone)", "Female"), (Play.Control.GoCurrentModel.name, Play.Get<Text>("GenderText").text));
        Play.Lines("Tab");
        Assert.Equal("Raptor_Male_Small(Clone)", Play.Control.GoCurrentModel.name);
        Play.Lines("click Gender2");
        Assert.Equal("Raptor_Female_Small(Clone)", Play.Control.GoCurrentModel.name);
    }

    [Fact]
    public void AModelWithNeitherGenderIsGenderlessAndIgnoresTab()
    {
        Play.Gallery();
        Play.Lines("Alpha1", "click Model3", "wait 0.2", "Tab");
        Assert.Equal(("Genderless", false), (Play.Control.sGender, Play.Obj("GenderPanel").activeSelf));
        Assert.Equal("Blob_Plain_Unsized(Clone)", Play.Control.GoCurrentModel.name);
    }

    [Fact]
    public void AppearanceOptionsShowForTheFirstModelOnlyAndSpawnTheGendersVariant()
    {
        Play.Gallery();
        Play.Lines("Alpha2");
        Assert.Equal((true, false), (Play.Obj("AppearContent").activeSelf, Play.Obj("AppearText").activeSelf));
        Play.Lines("click Variant0");
        Assert.Equal("Feathered_Male_Small(Clone)", Play.Control.GoCurrentModel.name);
        Play.Lines("Tab", "click Variant2");
        Assert.Equal("Striped_Female_Small(Clone)", Play.Control.GoCurrentModel.name);
        Play.Lines("Alpha1", "click Model1", "Alpha2");
        Assert.Equal((false, true), (Play.Obj("AppearContent").activeSelf, Play.Obj("AppearText").activeSelf));
    }

    [Theory]
    [InlineData("Alpha4", 4)]
    [InlineData("click Tab6", 6)]
    public void ATabKeyOrButtonOpensThatTabAndTheRightMouseClosesTheSidebar(string line, int tab)
    {
        Play.Gallery();
        Play.Lines(line);
        // The sidebar buttons and content panels are indexed by the same number as the key or the
        // button name, so Alpha4 and Tab6 address entries 4 and 6.
        Button button = Play.Control.BSidebarButtons[tab];
        Assert.False(button.interactable);
        Assert.Equal(button.GetComponentInChildren<Text>().text, Play.Get<Text>("SelectionName").text);
        Assert.Same(Play.Control.GoContent[tab].transform, Play.Get<ScrollRect>("ScrollView").content);
        Assert.Same(Play.Control.GoContent[tab], Assert.Single(Play.Control.GoContent, c => c.activeSelf));
        Play.Lines("up 1");
        Assert.False(Play.Obj("RightSidebar").activeSelf);
    }

    [Fact]
    public void HTogglesTheSocketAndThePivotPanelsCloseEachOther()
    {
        Play.Gallery();
        Play.Lines("H");
        Assert.False(Play.Get<MeshRenderer>("Socket").enabled);
        Play.Lines("I");
        Assert.Equal((true, false), (Play.Obj("PivotInfo").activeSelf, Play.Obj("EditPivot").activeSelf));
        Assert.True(Play.Obj("PivotGrey(Clone)").activeSelf);
        Assert.Equal("0.000", Play.Get<InputField>("InfoPosX").text);
        Play.Lines("T");
        Assert.Equal((false, true), (Play.Obj("PivotInfo").activeSelf, Play.Obj("EditPivot").activeSelf));
        // Assert.Null checks for a plain null reference, not the engine Object's overloaded ==, so
        // these checks need Play.Obj itself to give null for a destroyed or absent object.
        Assert.Null(Play.Obj("PivotGrey(Clone)"));
        Assert.Same(Play.Control.GoCurrentModel.transform, Play.Obj("PivotGizmo(Clone)").transform.parent);
        Play.Lines("I", "click InfoGizmo");
        Assert.Equal((true, false), (Play.Obj("PivotInfo").activeSelf, Play.Obj("EditPivot").activeSelf));
        Assert.Null(Play.Obj("PivotGizmo(Clone)"));
        Assert.False(Play.Obj("PivotGrey(Clone)").activeSelf);
    }

    [Fact]
    public void TheEditSlidersMoveTurnAndScaleTheModelAndResetPutsItBack()
    {
        Play.Gallery();
        // Sliding the Y rotation to -10 is expected to show 350.000, because euler angles read
        // back within 0 to 360; the position and scale sliders write their values, 5 and 1.5,
        // straight through.
        Play.Lines("T", "slide EditRotYSlider -10", "slide EditPosXSlider 5", "slide ScaleSlider 1.5");
        Transform model = Play.Control.GoCurrentModel.transform;
        Assert.Equal(("350.000", "5.000"), (Play.Get<InputField>("EditRotY").text, Play.Get<InputField>("EditPosX").text));
        // The yaw is rounded to three places, since the rotation goes through a quaternion and
        // back and may come out near 350 rather than at it.
        Assert.Equal((350, 5, 1.5f), (Math.Round(model.eulerAngles.y, 3), model.position.x, model.localScale.x));
        Rigidbody first = model.GetComponentInChildren<Rigidbody>();
        Assert.Equal((true, false), (first.isKinematic, first.useGravity));
        Assert.Equal("SCALE: 1.50", Play.Get<Text>("ScaleText").text);
        Play.Lines("click Reset");
        Assert.Equal((Vector3.zero, Vector3.one, 0f), (model.position, model.localScale, model.eulerAngles.y));
    }

    [Fact]
    public void AltSpaceTheKeypadAndTheMiddleMouseChangeTheView()
    {
        Play.Gallery();
        // The three Flags calls run in one scene with no new Play.Gallery between them, so each
        // starts from the state the previous one left and their order matters. After LeftAlt and
        // Space the UI is expected hidden, after RightAlt it is expected visible with the
        // turntable stopped, and after Space the turntable runs.
        Assert.False(Flags("LeftAlt", "Space").ui);
        Assert.Equal((true, false), Flags("RightAlt", ""));
        Assert.True(Flags("", "Space").turntable);
        Play.Lines("KeypadPlus");
        // KeypadPlus and KeypadMinus are expected to multiply the UI scale by 1.01 and 0.99: 1
        // becomes 1.01, then 1.01 times 0.99 gives 0.9999, checked to five decimals.
        Assert.Equal(1.01f, Play.Obj("GalleryUI").transform.localScale.x, 5);
        Play.Lines("KeypadMinus");
        Assert.Equal(1.01f * 0.99f, Play.Obj("GalleryUI").transform.localScale.x, 5);
        Play.Lines("down 2");
        Assert.Equal(Play.Control.CBlue, Play.Control.IMouseIcon.color);
        Play.Lines("up 2");
        Assert.Equal(Play.Control.CWhite, Play.Control.IMouseIcon.color);
    }

    static (bool ui, bool turntable) Flags(params string[] lines)
    {
        Play.Lines(lines);
        return (Play.Obj("GalleryUI").activeSelf, Play.Get<Turntable>("TurntableRig").enabled);
    }

    [Fact]
    public void TheTurntableCirclesTheTargetAndTheWheelZoomsWithinItsLimits()
    {
        Play.Gallery();
        Transform rig = Play.Obj("TurntableRig").transform;
        Vector3 before = rig.position;
        Play.Lines("wait 1");
        Vector3 offset = rig.position - Play.Control.GoTargetPoint.position;
        Assert.NotEqual(before, rig.position);
        // One second of waiting must move the rig yet keep it 40 from the target, which is the
        // distance the size theory gives the small first model.
        Assert.Equal(40, Math.Sqrt(offset.x * offset.x + offset.y * offset.y + offset.z * offset.z), 3);
        Turntable turntable = Play.Get<Turntable>("TurntableRig");
        Play.Lines("wheel 100");
        // A large wheel value drives the desired distance down to its minimum, and the opposite
        // value brings it back to 40, the maximum for this model, so the zoom is clamped at both
        // ends.
        Assert.Equal(turntable.minDistance, turntable.desiredDistance);
        Play.Lines("wheel -100");
        Assert.Equal(40, turntable.desiredDistance);
    }
}
