/*
 * Checks picking up and dropping items by feeding input lines to the running example and reading
 * each object's state through State. Each test starts from the menu or the gallery, sends key and
 * mouse lines, then compares the parent name and the physics and collider flags against the
 * expected held or free state.
 */
using UnityEngine;
using Xunit;

public class PickupTests
{
    /// <summary>
    /// A missing Rigidbody reads as false for both gravity and kinematic, and a root object reports
    /// a null parent, so a free item with physics reads (null, true, false, true, false).
    /// </summary>
    static (string parent, bool gravity, bool kinematic, bool enabled, bool trigger) State(string name)
    {
        GameObject g = Play.Obj(name);
        Rigidbody body = g.GetComponent<Rigidbody>();
        Collider collider = g.GetComponent<Collider>();
        return (g.transform.parent ? g.transform.parent.name : null, body != null && body.useGravity, body != null && body.isKinematic, collider.enabled, collider.isTrigger);
    }

    [Fact]
    public void TheRightMouseGrabsThePickupItemAheadOnly()
    {
        Play.Menu();
        Play.Lines("Alpha1", "down 1");
        Assert.Equal(("Camera", false, true, false, false), State("Crate"));
        // The handle collider stays solid while the crate is held; after release it is expected to
        // become a trigger.
        Assert.False(Play.Get<Collider>("CrateHandle").isTrigger);
        Assert.Equal((null, true, false, true, false), State("Ball"));
    }

    [Fact]
    public void ReleasingDropsTheItemAtTheRootWithItsPhysicsBack()
    {
        Play.Menu();
        Play.Lines("Alpha1", "down 1", "up 1");
        Assert.Equal((null, true, false, true, false), State("Crate"));
        Assert.True(Play.Get<Collider>("CrateHandle").isTrigger);
    }

    [Fact]
    public void InTheGalleryTheRightMouseGrabsAndReleasesTheBoneAhead()
    {
        Play.Gallery();
        Play.Lines("down 1");
        // Unlike the held crate, the held bone keeps gravity on while it is kinematic.
        Assert.Equal(("Camera", true, true, false, false), State("Spine"));
        Play.Lines("up 1");
        Assert.Equal((null, true, false, true, false), State("Spine"));
    }

    [Theory]
    [InlineData(0, 180)]
    [InlineData(-90, 0)]
    public void AnUntaggedThingOrNothingOnTheRayIsLeftAsItIs(float pitch, float yaw)
    {
        Play.Menu();
        Play.Lines("Alpha1");
        // Each angle pair aims the camera so that the ray meets either the untagged post or
        // nothing, so the crate must stay free in both cases.
        Play.Obj("Camera").transform.eulerAngles = new Vector3(pitch, yaw, 0);
        Play.Lines("down 1", "up 1");
        // The post reports neither gravity nor kinematic before or after the press, and it stays
        // at the root.
        Assert.Equal((null, false, false, true, false), State("Post"));
        Assert.Equal((null, true, false, true, false), State("Crate"));
    }
}
