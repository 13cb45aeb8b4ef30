/*
 * Gives one bone gizmo three looks (normal, hovered and selected) by copying the mesh and
 * materials of three template objects onto itself, and ties the bone's rotation to a BoneInfo
 * panel's sliders. When bHoveredBone is raised and the bone is not selected, Update shows the
 * hover look, and a short coroutine later brings back the normal look unless the pointer ray still
 * hits this bone. While a panel is bound, each frame writes whichever slider group BoneInfo
 * flagged into the transform. On left mouse release, the other group is read back from the
 * resulting rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoneBehaviour : MonoBehaviour {

    /// <summary>
    /// Update clears bHoveredBone after using it, so it must be raised again for each new hover.
    /// </summary>
    public bool bHoveredBone, bSelectedBone;
    public bool bNormalBone = true;
	/// <summary>
	/// Only the templates' sharedMaterials and sharedMesh are read. SetNormal casts its pointer ray
	/// through GoCurrentCamera.
	/// </summary>
	public GameObject GoCurrentCamera = null, GoNormalBoneGizmo = null, GoHoveredBoneGizmo = null, GoSelectedBoneGizmo = null;
    /// <summary>
    /// GoActiveBoneInfo is non-null only while a panel is bound, and Update does its slider work
    /// only then.
    /// </summary>
    public GameObject GoBoneInfo, GoActiveBoneInfo;

    void Update () {

        // A selected bone is never given the hover look, so its selected look stays.
        if (bHoveredBone && !bSelectedBone){
            isHovered();
            bHoveredBone = false;
        }
        else if (!bSelectedBone){
            // Neither hovered nor selected: the panel is unbound, so its sliders stop driving this
            // bone.
            if (GoActiveBoneInfo != null && !bSelectedBone){
                GoActiveBoneInfo = null;
            }
        }

        if (GoActiveBoneInfo != null){
            GoActiveBoneInfo.GetComponent<BoneInfo>().TBoneHeaderText.text = this.gameObject.name;

            if (GoCurrentCamera.name != "RaycastCamera"){

            }

            // BoneInfo keeps the two flags exclusive, so only one slider group drives the
            // transform. With an unrotated parent, setting local X to 30 also shows 30 in global X
            // after release.
            if (GoActiveBoneInfo.GetComponent<BoneInfo>().bLocalRotChanged){
                ChangeLocalRot();
                if (Input.GetMouseButtonUp(0)){
                    SetGlobalRot();
                }

            }

            else if (GoActiveBoneInfo.GetComponent<BoneInfo>().bGlobalRotChanged){
                ChangeGlobalRot();
                if (Input.GetMouseButtonUp(0)){
                    SetLocalRot();
                }
            }

        }

	}

    /// <summary>
    /// Clears all three flags, selection included, then waits 0.01 s before testing the pointer. If
    /// GoCurrentCamera has no Camera, it uses the object named "RaycastCamera".
    /// </summary>
    public IEnumerator SetNormal(){
        bNormalBone = true;
        bHoveredBone = false;
        bSelectedBone = false;
        yield return new WaitForSeconds(0.01f);
        Ray BoneRay;
        if (GoCurrentCamera.GetComponent<Camera>() != null){
            BoneRay = GoCurrentCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
        }
        else{
            BoneRay = GameObject.Find("RaycastCamera").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
        }
        RaycastHit Hit;
        // The hover look stays if, within 100 units, the ray hits this bone. Otherwise the normal
        // look comes back.
        if (!Physics.Raycast(BoneRay, out Hit, 100f) || Physics.Raycast(BoneRay, out Hit, 100f) && Hit.transform.gameObject != this.gameObject){
            GetComponent<MeshRenderer>().sharedMaterials = GoNormalBoneGizmo.gameObject.GetComponent<MeshRenderer>().sharedMaterials;
            GetComponent<MeshFilter>().sharedMesh = GoNormalBoneGizmo.gameObject.GetComponent<MeshFilter>().sharedMesh;
        }
    }

    public void isHovered(){
        GetComponent<MeshRenderer>().sharedMaterials = GoHoveredBoneGizmo.gameObject.GetComponent<MeshRenderer>().sharedMaterials;
        GetComponent<MeshFilter>().sharedMesh = GoHoveredBoneGizmo.gameObject.GetComponent<MeshFilter>().sharedMesh;
        // Each call starts its own restore coroutine.
        StartCoroutine(SetNormal());
    }

    public void isSelected(){
        GetComponent<MeshRenderer>().sharedMaterials = GoSelectedBoneGizmo.gameObject.GetComponent<MeshRenderer>().sharedMaterials;
        GetComponent<MeshFilter>().sharedMesh = GoSelectedBoneGizmo.gameObject.GetComponent<MeshFilter>().sharedMesh;
        // The panel must be bound before SetLocalRot and SetGlobalRot, which write through
        // GoActiveBoneInfo, so it opens showing the current pose.
        GoActiveBoneInfo = GoBoneInfo;
        GoActiveBoneInfo.GetComponent<BoneInfo>().TBoneHeaderText.text = this.gameObject.name;
        SetLocalRot();
        SetGlobalRot();
        bSelectedBone = true;
    }

    public void SetLocalRot(){
        // Unity reports Euler angles in 0–360, and a slider clamps any value outside its range.
        GoActiveBoneInfo.GetComponent<BoneInfo>().SlLocalX.value = transform.localEulerAngles.x;
        GoActiveBoneInfo.GetComponent<BoneInfo>().SlLocalY.value = transform.localEulerAngles.y;
        GoActiveBoneInfo.GetComponent<BoneInfo>().SlLocalZ.value = transform.localEulerAngles.z;
    }
    public void SetGlobalRot(){
        GoActiveBoneInfo.GetComponent<BoneInfo>().SlGlobalX.value = transform.eulerAngles.x;
        GoActiveBoneInfo.GetComponent<BoneInfo>().SlGlobalY.value = transform.eulerAngles.y;
        GoActiveBoneInfo.GetComponent<BoneInfo>().SlGlobalZ.value = transform.eulerAngles.z;
    }

    public void ChangeLocalRot() {
        // Rebuilds the whole rotation from all three sliders on each call.
        transform.localEulerAngles = new Vector3(GoActiveBoneInfo.GetComponent<BoneInfo>().SlLocalX.value, GoActiveBoneInfo.GetComponent<BoneInfo>().SlLocalY.value, GoActiveBoneInfo.GetComponent<BoneInfo>().SlLocalZ.value);
    }

    public void ChangeGlobalRot() {
        transform.eulerAngles = new Vector3(GoActiveBoneInfo.GetComponent<BoneInfo>().SlGlobalX.value, GoActiveBoneInfo.GetComponent<BoneInfo>().SlGlobalY.value, GoActiveBoneInfo.GetComponent<BoneInfo>().SlGlobalZ.value);
    }
}
