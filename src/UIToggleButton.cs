using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button that stays on or off; UIToggle flips the state and shows it on the button's image.
/// </summary>
public class UIToggleButton : MonoBehaviour {

    public bool bToggle;
    public Color CToggleOn, CToggleOff;

    public void UIToggle() {
        bToggle = !bToggle;
        GetComponent<Image>().color = bToggle ? CToggleOn : CToggleOff;
    }
}
