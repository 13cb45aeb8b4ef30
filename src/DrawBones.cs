using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns each bone of this model (each transform under it that carries a Rigidbody) into a bone
/// gizmo: tagged "IsBone", showing BoneGizmo's mesh and materials and driven by a BoneBehaviour.
/// </summary>
public class DrawBones : MonoBehaviour {

    public GameObject BoneGizmo;
    // The tag each bone had before it became a gizmo, so that RemoveBoneGizmos can give it back.
    private Dictionary<Transform, string> DBoneTags = new Dictionary<Transform, string>();

    void Start () {
        DrawBoneGizmos();
    }

    public void DrawBoneGizmos() {
        foreach (Rigidbody Bone in GetComponentsInChildren<Rigidbody>()) {
            if (!DBoneTags.ContainsKey(Bone.transform)) {
                DBoneTags[Bone.transform] = Bone.tag;
            }
            Bone.tag = "IsBone";
            Bone.gameObject.AddComponent<MeshFilter>().sharedMesh = BoneGizmo.GetComponent<MeshFilter>().sharedMesh;
            Bone.gameObject.AddComponent<MeshRenderer>().sharedMaterials = BoneGizmo.GetComponent<MeshRenderer>().sharedMaterials;
            Bone.gameObject.AddComponent<BoneBehaviour>();
        }
    }

    /// <summary>
    /// Takes the gizmo parts away and gives the bones back their tags, so the next DrawBoneGizmos
    /// starts with no hover or selection state.
    /// </summary>
    public void RemoveBoneGizmos() {
        foreach (KeyValuePair<Transform, string> Bone in DBoneTags) {
            if (Bone.Key != null) {
                Bone.Key.tag = Bone.Value;
                Destroy(Bone.Key.GetComponent<MeshFilter>());
                Destroy(Bone.Key.GetComponent<MeshRenderer>());
                Destroy(Bone.Key.GetComponent<BoneBehaviour>());
            }
        }
        DBoneTags.Clear();
    }
}
