using UnityEngine;

/// <summary>
/// Turns the camera rig around its target at a steady rate, desiredDistance away from it; the
/// mouse wheel zooms, keeping desiredDistance between minDistance and maxDistance.
/// </summary>
public class Turntable : MonoBehaviour {

    public Transform TrTarget;
    public float desiredDistance = 60f, maxDistance = 60f, minDistance = 10f;
    public float fDegreesPerSecond = 10f, fZoomSpeed = 20f;
    private float fAngle;

    void Update () {
        fAngle += fDegreesPerSecond * Time.deltaTime;
        desiredDistance = System.Math.Clamp(desiredDistance - Input.GetAxis("Mouse ScrollWheel") * fZoomSpeed, minDistance, maxDistance);
        transform.rotation = Quaternion.Euler(0, fAngle, 0);
        transform.position = TrTarget.position - transform.forward * desiredDistance;
    }
}
