/*
 * At Start, chooses between the VR camera rig and the desktop camera from headset detection, and
 * points the menu canvas at the camera in use. Update maps Escape to quitting and the 1 and 2
 * keys, on the top row or the keypad, to loading two scenes. Button handlers switch panels, open a
 * web page, and show wallet text while copying it to the clipboard. Each scene load first stores
 * "SceneCamera" in PlayerPrefs (0 for VR, 1 for desktop) so the loaded scene can read the mode.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.VR;

public class MainMenu : MonoBehaviour {

    public Text TVRDevice, TFooter, TBTCWallet, TDOGEWallet, TCryptoText;
    public GameObject GoCanvas, GoPanelMain, GoPanelCryptor, GoPanelSupport, GoLableFooter, GoNormaleCamera, GoVRCamera, GoSteamVR;
    private string sTempFooter;
    CursorLockMode wantedMode;

    void Start () {
        sTempFooter = TFooter.text;
        // A device that is present but reports no model name gets VR enabled and a specific device
        // type requested.
        if (VRDevice.isPresent && string.IsNullOrEmpty(VRDevice.model)) {
            VRSettings.enabled = true;
            VRSettings.showDeviceView = true;
            VRSettings.loadedDevice = VRDeviceType.Oculus;
        }
        // Either headset check selects the VR rig, and GoSteamVR stays disabled in both branches.
        if (VRDevice.isPresent || OVRManager.isHmdPresent) {
            GoVRCamera.SetActive(true);
            GoNormaleCamera.SetActive(false);
            GoSteamVR.SetActive(false);
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.lockState = CursorLockMode.Confined;

            TVRDevice.text = "VR Device Detected: \n" + VRDevice.model +" : "+ VRSettings.loadedDevice;
            // The VR rig's camera is searched among its children, while the desktop camera sits on
            // its own object.
            GoCanvas.GetComponent<Canvas>().worldCamera = GoVRCamera.GetComponentInChildren<Camera>();
        }
        else {
            GoNormaleCamera.SetActive(true);
            GoVRCamera.SetActive(false);
            GoSteamVR.SetActive(false);
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.Confined;


            TVRDevice.text = "No VR Device Detected: \n Running in normal mode.";
            GoCanvas.GetComponent<Canvas>().worldCamera = GoNormaleCamera.GetComponent<Camera>();
        }

	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)){
            Application.Quit();
        }
        if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1)) {
            LoadKennels();
        }
        if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2)) {
            LoadGallery();
        }

    }

    /// <summary>
    /// The two layouts mirror each other: SelectSupport shows only the crypto panel, and SelectMain
    /// restores the main and support panels.
    /// </summary>
    public void SelectSupport() {
        GoPanelSupport.SetActive(false);
        GoPanelCryptor.SetActive(true);
        GoPanelMain.SetActive(false);
    }

    public void SelectMain() {
        GoPanelSupport.SetActive(true);
        GoPanelCryptor.SetActive(false);
        GoPanelMain.SetActive(true);
    }

    public void SelectPatreon() {
        Application.OpenURL("https://donate.example/project");
        TFooter.text = "Thanks for your support! :3";
        GoLableFooter.GetComponent<Button>().gameObject.SetActive(false);
        GoLableFooter.GetComponent<Button>().gameObject.SetActive(true);
    }

    public void SelectBTC() {
        TBTCWallet.text= "BTC_WALLET_ADDRESS_PLACEHOLDER";
        TCryptoText.text = "BTC Wallet adresse copied to your clipboard. :3";
        // GUIUtility.systemCopyBuffer puts the same text as the label on the system clipboard.
        GUIUtility.systemCopyBuffer = "BTC_WALLET_ADDRESS_PLACEHOLDER";
    }

    public void SelectDOGE() {
        TDOGEWallet.text = "DOGE_WALLET_ADDRESS_PLACEHOLDER";
        TCryptoText.text = "DOGE Wallet adresse copied to your clipboard. :3";
        GUIUtility.systemCopyBuffer = "DOGE_WALLET_ADDRESS_PLACEHOLDER";
    }

    public void LoadKennels() {
        // Only VRDevice.isPresent is checked here, not the second check used in Start. The scene
        // name must be in the build's scene list.
        if (VRDevice.isPresent) {
            PlayerPrefs.SetInt("SceneCamera", 0);
            SceneManager.LoadScene("VRF_Kennels");
        }
        else {
            PlayerPrefs.SetInt("SceneCamera", 1);
            SceneManager.LoadScene("VRF_Kennels");
        }
    }
    public void LoadGallery() {
        if (VRDevice.isPresent) {
            PlayerPrefs.SetInt("SceneCamera", 0);
            SceneManager.LoadScene("VRF_Gallery");
        }
        else {
            PlayerPrefs.SetInt("SceneCamera", 1);
            SceneManager.LoadScene("VRF_Gallery");
        }        
    }
    public void QuitVRFerals() {
        Application.Quit();
    }


}
