/*
 * Panel holding six rotation sliders (local and global X, Y, Z), their number readouts and a
 * header label. Each Get method copies one slider's value into its float field and shows it with
 * two decimals; Start runs all six so the labels match the initial slider values. LocalRotChanged
 * and GlobalRotChanged set exclusive flags that BoneBehaviour reads to choose which slider group
 * drives the bone.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoneInfo : MonoBehaviour {

    public Text TBoneHeaderText, TLocalX, TLocalY, TLocalZ, TGlobalX, TGlobalY, TGlobalZ;
    public RectTransform RTLable;
    public bool bLocalRotChanged, bGlobalRotChanged;
    public Slider SlLocalX, SlLocalY, SlLocalZ, SlGlobalX, SlGlobalY, SlGlobalZ;
    public float fLocalX, fLocalY, fLocalZ, fGlobalX, fGlobalY, fGlobalZ;

	void Start () {
        GetLocalRotX();
        GetLocalRotY();
        GetLocalRotZ();
        GetGlobalRotX();
        GetGlobalRotY();
        GetGlobalRotZ();
    }
	
	void Update () {
	
	}

    public void SetBoneInfoText(string text) {
        TBoneHeaderText.text = text;
    }

    public void SetBoneInfoPosition(Vector3 InfoPosition) {
        // Projects a world point through Camera.main to screen pixels and uses them as the label's
        // anchored position.
        RTLable.anchoredPosition = RectTransformUtility.WorldToScreenPoint(Camera.main, InfoPosition);
    }
    public void CloseBoneInfo() {
        // Destroys the whole panel; a BoneBehaviour still holding it then compares equal to null
        // in Unity.
        Destroy(this.gameObject);
    }

    public void GetLocalRotX(){
        fLocalX = SlLocalX.value;
        // "f2" gives two decimals, so 12.5 shows as "12.50".
        TLocalX.text = fLocalX.ToString("f2");  
    }
    public void GetLocalRotY() {
        fLocalY = SlLocalY.value;
        TLocalY.text = fLocalY.ToString("f2");
    }
    public void GetLocalRotZ() {
        fLocalZ = SlLocalZ.value;
        TLocalZ.text = fLocalZ.ToString("f2");
    }
    public void GetGlobalRotX() {
        fGlobalX = SlGlobalX.value;
        TGlobalX.text = fGlobalX.ToString("f2");
    }
    public void GetGlobalRotY() {
        fGlobalY = SlGlobalY.value;
        TGlobalY.text = fGlobalY.ToString("f2");
    }
    public void GetGlobalRotZ() {
        fGlobalZ = SlGlobalZ.value;
        TGlobalZ.text = fGlobalZ.ToString("f2");
    }

    public void LocalRotChanged() {
        // Setting one flag clears the other, so the two groups never both drive the bone.
        bLocalRotChanged = true;
        bGlobalRotChanged = false;
    }
    public void GlobalRotChanged() {
        bGlobalRotChanged = true;
        bLocalRotChanged = false;
    }


}
