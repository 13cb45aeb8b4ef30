/*
 * Drives the gallery's pose mode through input lines and checks each bone's gizmo by its tag, the
 * name of its shared mesh and its BoneBehaviour flags. The tests cover removing and restoring
 * gizmos with the Pose button, the hover and selection looks, and the inline BoneInfo panel's
 * sliders, texts, toggle and close. The wait lines advance time before any state is read.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PoseTests
{
    static readonly string[] Bones = { "Hip", "Spine", "Head" };

    /// <summary>
    /// The look is identified by the name of the bone's shared mesh, such as NormalBoneGizmo or
    /// SelectedBoneGizmo.
    /// </summary>
    static string Look(string bone) => Play.Get<MeshFilter>(bone).sharedMesh.name;

    [Fact]
    public void ThePoseButtonTakesTheGizmosAwayAndBringsThemBackAndANewModelGetsThem()
    {
        Play.Gallery();
        Assert.All(Bones, b => Assert.Equal(("IsBone", "NormalBoneGizmo"), (Play.Obj(b).tag, Look(b))));
        Play.Lines("Alpha3", "click Pose", "wait 0.1");
        // After Pose, each bone is untagged and has lost its BoneBehaviour, so Get returns null.
        Assert.All(Bones, b => Assert.Equal(("Untagged", null), (Play.Obj(b).tag, Play.Get<BoneBehaviour>(b))));
        Play.Lines("click Pose", "wait 0.1");
        Assert.All(Bones, b => Assert.NotNull(Play.Get<BoneBehaviour>(b)));
        // Switching to the next model checks that a freshly loaded model also gets tagged bones
        // with normal gizmos.
        Play.Lines("Alpha1", "click Next", "wait 0.3");
        Assert.Equal("Wolf_Male_Medium(Clone)", Play.Control.GoCurrentModel.name);
        Assert.All(Bones, b => Assert.Equal(("IsBone", "NormalBoneGizmo"), (Play.Obj(b).tag, Look(b))));
    }

    [Fact]
    public void APointedBoneTakesTheHoveredLookUntilThePointerLeaves()
    {
        Play.Gallery();
        Play.Lines("Space", "mouse Spine", "wait 0.1");
        Assert.Equal("HoverBoneGizmo", Look("Spine"));
        // Moving the pointer to screen point 0 0 takes it off the bone, which restores the normal
        // look.
        Play.Lines("mouse 0 0", "wait 0.1");
        Assert.Equal("NormalBoneGizmo", Look("Spine"));
    }

    [Fact]
    public void AClickSelectsOneBoneAtATimeAndLoadsTheInlinePanel()
    {
        Play.Gallery();
        // With a local yaw of 30 set before selection, both the local and global Y sliders are
        // expected to read 30, and their texts show it with two decimals as 30.00.
        Play.Obj("Spine").transform.localEulerAngles = new Vector3(0, 30, 0);
        Play.Lines("Space", "mouse Spine", "down 0");
        Assert.Equal("SelectedBoneGizmo", Look("Spine"));
        Assert.True(Play.Obj("BoneInfoInline").activeSelf);
        Assert.Equal("Spine", Play.Get<Text>("BoneHeader").text);
        Assert.Equal(30, Play.Get<Slider>("LocalY").value, 3);
        Assert.Equal(30, Play.Get<Slider>("GlobalY").value, 3);
        Assert.Equal(("30.00", "30.00"), (Play.Get<Text>("LocalYText").text, Play.Get<Text>("GlobalYText").text));
        Play.Lines("mouse Head", "down 0", "wait 0.1");
        Assert.Equal(("NormalBoneGizmo", "SelectedBoneGizmo"), (Look("Spine"), Look("Head")));
        // Assert.Single proves that selecting Head cleared Spine's selected flag, so only one bone
        // is selected.
        Assert.Equal("Head", Assert.Single(Bones, b => Play.Get<BoneBehaviour>(b).bSelectedBone));
    }

    [Fact]
    public void TheSlidersTurnTheSelectedBoneAndRefreshTheOtherSetOnRelease()
    {
        Play.Gallery();
        Play.Obj("Spine").transform.localEulerAngles = new Vector3(0, 90, 0);
        Transform head = Play.Obj("Head").transform;
        BoneInfo info = Play.Get<BoneInfo>("BoneInfoInline");
        Play.Lines("Space", "mouse Head", "down 0", "slide LocalX 30");
        Assert.Equal(30, head.localEulerAngles.x, 3);
        // While the slider is dragged, only the local-changed flag is set, and the global set is
        // not refreshed until the button is released.
        Assert.Equal((true, false, 0f), (info.bLocalRotChanged, info.bGlobalRotChanged, Play.Get<Slider>("GlobalX").value));
        Play.Lines("up 0");
        Assert.Equal(30, Play.Get<Slider>("GlobalX").value, 3);
        Assert.Equal("30.00", Play.Get<Text>("GlobalXText").text);
        // With Spine at yaw 90, a global head yaw of 180 leaves a local yaw of 90 after release,
        // while Spine itself stays at 90.
        Play.Lines("slide GlobalY 180");
        Assert.Equal(180, head.eulerAngles.y, 3);
        Assert.Equal((false, true), (info.bLocalRotChanged, info.bGlobalRotChanged));
        Play.Lines("up 0");
        Assert.Equal(90, Play.Get<Slider>("LocalY").value, 3);
        Assert.Equal(90, Play.Obj("Spine").transform.localEulerAngles.y, 3);
    }

    [Fact]
    public void TheInfoButtonTogglesTheInlinePanelAndCloseDestroysIt()
    {
        Play.Gallery();
        Play.Lines("Space", "mouse Spine", "down 0", "Alpha3", "click PoseInfo");
        Assert.False(Play.Obj("BoneInfoInline").activeSelf);
        Vector3 head = Play.Obj("Head").transform.position;
        Play.Get<BoneInfo>("BoneInfoInline").SetBoneInfoPosition(head);
        // The label is placed at the head's screen point from the main camera, with depth dropped.
        Assert.Equal((Vector2)Camera.main.WorldToScreenPoint(head), Play.Get<RectTransform>("BoneLabel").anchoredPosition);
        // The second PoseInfo click shows the panel again before Close destroys it.
        Play.Lines("click PoseInfo", "click CloseBoneInfo");
        Assert.Null(Play.Obj("BoneInfoInline"));
        // The == comparison uses Unity's overloaded equality, so a reference to a destroyed panel
        // also counts as null.
        Assert.True(Play.Get<BoneBehaviour>("Spine").GoActiveBoneInfo == null);
    }

    [Fact]
    public void RebuiltGizmosCarryNoHoverOrSelection()
    {
        Play.Gallery();
        // The bone is selected and the pointer is moved away, then the gizmos are removed and
        // rebuilt by two Pose clicks.
        Play.Lines("Space", "mouse Spine", "down 0", "mouse 0 0", "Alpha3", "click Pose", "click Pose", "wait 0.1");
        BoneBehaviour spine = Play.Get<BoneBehaviour>("Spine");
        Assert.False(spine.bSelectedBone || spine.bHoveredBone);
        Assert.Equal("NormalBoneGizmo", Look("Spine"));
    }
}
