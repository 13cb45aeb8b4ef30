/*
 * On right mouse press, casts a ray straight ahead from the camera's center, not the pointer, up
 * to RaycastRange. An object tagged "PickupItem" or "IsBone" is then parented to the camera so it
 * moves with the view, with its physics frozen. On release, the object kept in Hit is unparented
 * and its physics restored. FixedUpdate calls isGrabbed while bIsDragging is set.
 */
using UnityEngine;

public class PickupItem : MonoBehaviour {

    public float RaycastRange = 500.0f;
    public Camera SourceCam;
    public Ray RayPickup;
    public RaycastHit Hit;
    public Vector3 v3PickupPoint;
    /// <summary>
    /// Created empty in Start; on pickup it is placed at the object and parented to the camera.
    /// </summary>
    private GameObject GoDragHelper;
    private bool bIsDragging;

    void Start () {
        GoDragHelper = new GameObject ();
	}
	
	void Update () {
        if (SourceCam == null){
            SourceCam = Camera.main;
        }
        if (Input.GetMouseButtonDown(1)){
            RayPickup = new Ray(SourceCam.transform.position, SourceCam.transform.forward);

            // A miss resets Hit to its default, so the next release finds no transform and does
            // nothing.
            if (Physics.Raycast(RayPickup, out Hit, RaycastRange)){

                // The hit object needs a Rigidbody and a Collider. Kinematic with gravity off, it
                // follows the camera parent without physics pushing back.
                if (Hit.transform.tag == "PickupItem"){
                    bIsDragging = true;
                    v3PickupPoint = Hit.transform.position;
                    Hit.transform.parent = SourceCam.transform;
                    GoDragHelper.transform.position = Hit.transform.position;
                    GoDragHelper.transform.parent = SourceCam.transform;
                    Collider[] Coll = Hit.transform.GetComponentsInChildren<Collider>();
                    foreach (Collider c in Coll){
                        c.GetComponent<Collider>().isTrigger = false;
                    }
                    Hit.transform.GetComponent<Rigidbody>().useGravity = false;
                    Hit.transform.GetComponent<Rigidbody>().isKinematic = true;
                    Hit.transform.GetComponent<Collider>().enabled = false;
                }
                // Bones only become kinematic with the root collider off; gravity and child
                // colliders are left alone.
                if (Hit.transform.tag == "IsBone"){
                    Hit.transform.parent = SourceCam.transform;
                    Hit.transform.GetComponent<Rigidbody>().isKinematic = true;
                    Hit.transform.GetComponent<Collider>().enabled = false;
                }

            }


        }

        if (Input.GetMouseButtonUp(1)) {
            
            if (Hit.transform != null) {
                // Hit still holds the object grabbed on press; its collider comes back before the
                // drop.
                Hit.transform.GetComponent<Collider>().enabled = true;
            }
            RayPickup = new Ray(SourceCam.transform.position, SourceCam.transform.forward);
            // The drop takes effect only if that object has one of these tags.
            if (Hit.transform != null) {

                // Unparenting keeps the world position. Child colliders become triggers while the
                // root collider stays solid, and gravity and dynamic physics return.
                if (Hit.transform.tag == "PickupItem") {
                    bIsDragging = false;
                    Hit.transform.parent = null;
                    Collider[] Coll = Hit.transform.GetComponentsInChildren<Collider>();
                    foreach (Collider c in Coll) {
                        c.GetComponent<Collider>().isTrigger = true;
                    }
                    Hit.transform.GetComponent<Collider>().isTrigger = false;
                    Hit.transform.GetComponent<Rigidbody>().useGravity = true;
                    Hit.transform.GetComponent<Rigidbody>().isKinematic = false;
                }
                if (Hit.transform.tag == "IsBone") {
                    Hit.transform.parent = null;
                    Hit.transform.GetComponent<Collider>().isTrigger = false;
                    Hit.transform.GetComponent<Rigidbody>().isKinematic = false;
                }

            }
        }

    }

    void FixedUpdate() {
        // Runs on the physics step, not once per rendered frame.
        if (bIsDragging) {
            isGrabbed();
        }
    }



    void isGrabbed() {
    }

}
