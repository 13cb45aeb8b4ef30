/*
 * Small UI handlers for a button's own object: IdentifyButton turns off the Button's interaction
 * and sets the Image color, isSelected sets that color and logs, and isDeSelected only logs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonClicked : MonoBehaviour {

    public void IdentifyButton() {
        this.gameObject.GetComponent<Button>().interactable = false;
        this.gameObject.GetComponent<Image>().color = new Color(255, 255, 255);
    }
    public void isSelected() {
        this.gameObject.GetComponent<Image>().color = new Color(255, 255, 255);
        print("isSelected");
    }
    public void isDeSelected() {
        print("isDeSelected");
    }

}
