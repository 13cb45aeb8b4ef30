/*
 * Runs a model-viewer scene. At Start it chooses a VR or desktop camera setup, spawns the first
 * model from GoMaleFerals at a spawn point, and sets up the gender, slot and sidebar UI. Update
 * polls the keyboard and mouse every frame to drive UI visibility, the turntable, the pivot
 * panels, model cycling and sidebar tabs, and it raycasts from the mouse to mark hovered and
 * clicked bones. Every model change goes through SelectModelButton, which spawns the model through
 * SelectModel, refreshes fields, slots and camera distances, and then starts LoadCheck. Methods
 * share GoCurrentModel, the index iOneCount and several show-flags that each toggle flips after
 * acting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIGalleryControl : MonoBehaviour
{
    [Header("General")]
    public GameObject GoUI;
    public GameObject GoCurrentCam;
    public GameObject GoCameraNormal;
    public GameObject GoCameraVR;
    /// <summary>
    /// Found by name in InitOculus and used as the ray source whenever GoCurrentCam carries no
    /// Camera component.
    /// </summary>
    private GameObject GoRaycastOculus;
    public GameObject GoSteamVR;
    public GameObject GoPivotGizmo;
    public GameObject GoPivotGrey;
    private GameObject GoGizmoColor;
    private GameObject GoGizmoGrey;
    private Transform TrCurrentModel;
    public float fScale;
    public Color CBlue;
    public Color CWhite;
    public Image IMouseIcon;

    /// <summary>
    /// Odd or even parity of these press counters picks the action. For example, the first Alt
    /// press sees 0 and hides the UI, and the second sees 1 and shows it.
    /// </summary>
    private int iAltCount;
    private int iTabCount;
    private int iSpaceCount;

    /// <summary>
    /// Shared index into GoMaleFerals and GoFemaleFerals, so both arrays need at least as many
    /// entries as this can reach. It wraps using the length of GoMaleFerals only.
    /// </summary>
    public int iOneCount;
    private int iTwoCount;

    /// <summary>
    /// Pieces of the current male prefab's name split at underscores; element 0 is shown as the
    /// model name.
    /// </summary>
    public string[] SSeperatorName;

    [Header("Left Sidebar")]
    public Button[] BSidebarButtons;
    public Button[] BGenderButtons;
    public GameObject GoGender;
    public Text TModelName;
    public string sGender;
    public Text TGender;

    [Header("Toolbar")]
    private bool bShowSocket;
    private bool bShowPivotInfo;
    private bool bShowInfoGizmo;
    private bool bShowEditPivot;

    public Slider SModelScale;
    public Text TCurrentScale;

    public GameObject GoPivotInfo;
    public GameObject GoSocket;
    public GameObject GoEditPivot;

    public InputField IFInfoPosX;
    public InputField IFInfoPosY;
    public InputField IFInfoPosZ;

    public InputField IFInfoRotX;
    public InputField IFInfoRotY;
    public InputField IFInfoRotZ;

    public InputField IFEditPosX;
    public InputField IFEditPosY;
    public InputField IFEditPosZ;

    public InputField IFEditRotX;
    public InputField IFEditRotY;
    public InputField IFEditRotZ;

    //Sidebar
    [Header("Right Sidebar")]
    public GameObject GoRightSideBar;

    public Text TSelectionName;
    public GameObject[] GoContent;
    public GameObject GoScrollRect;

    [Header("Turntable")]
    public GameObject GoTurntableObject;

    public GameObject GoTurntable;
    public bool bTurnLeft;
    public bool bTurnRight;
    public Transform GoSpawnPoint;
    public Transform GoTargetPoint;
    public GameObject GoCurrentModel;

    [Header("UI.Model")]
    public GameObject[] GoMaleFerals;

    public GameObject[] GoFemaleFerals;
    public GameObject[] GoCustomModels;
    public GameObject GenderFound;

    [Header("UI.Appearance")]
    public GameObject GoAppearContent;

    public GameObject GoAppearText;
    /// <summary>
    /// Start replaces this array with ten empty entries. CheckSlots fills only indices 0 to 3.
    /// </summary>
    public GameObject[] GoBodySlots;
    public GameObject[] GoRaptorVariants;

    [Header("UI.Pose")]
    //POSE Tab
    private bool bDrawBones;

    private bool bShowInfo;
    public UIToggleButton UIToggleButtonPose;
    public GameObject GoNormalBoneGizmo;
    public GameObject GoHoverBoneGizmo;
    public GameObject GoSelectedBoneGizmo;
    public GameObject GoBoneInfo;
    public GameObject GoBoneInfoVR;
    public GameObject GoBoneInfoInline;
    private GameObject GoActiveBoneInfo;

    /// <summary>
    /// Reset to 0 before each new selection is counted, and when bone drawing is turned off.
    /// </summary>
    private int iSelectedBones;

    /// <summary>
    /// Hit from the last bone click, kept so that the next click can return that bone to its normal
    /// gizmo.
    /// </summary>
    private RaycastHit RayHitLast;

    /// <summary>
    /// Moves the canvas into world space in front of the VR rig: scale 0.075, 30 units forward on
    /// z, 15 units down. The canvas uses the camera named RaycastCamera for UI events.
    /// </summary>
    private void InitOculus()
    {
        UnityEngine.VR.VRSettings.loadedDevice = UnityEngine.VR.VRDeviceType.Oculus;
        UnityEngine.VR.VRSettings.renderScale = 2f;
        GoCameraVR.SetActive(true);
        GoCameraNormal.SetActive(false);
        GoSteamVR.SetActive(false);
        GoCurrentCam = GoCameraVR;
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = false;
        GoUI.GetComponent<Canvas>().worldCamera = GameObject.Find("RaycastCamera").GetComponent<Camera>();
        GoRaycastOculus = GameObject.Find("RaycastCamera");
        GoUI.GetComponent<Canvas>().GetComponent<RectTransform>().localScale = new Vector3(0.075f, 0.075f, 0.075f);
        RectTransform GoUIPosition = GoUI.GetComponent<Canvas>().GetComponent<RectTransform>();
        GoUIPosition.localPosition = GoUIPosition.localPosition + new Vector3(0, 0, 30f);
        GoUI.GetComponent<Canvas>().planeDistance = 100;

        GoUI.GetComponent<Canvas>().GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -15) + GoUI.GetComponent<Canvas>().GetComponent<RectTransform>().anchoredPosition;

        GoUI.GetComponent<CanvasScaler>().screenMatchMode = CanvasScaler.ScreenMatchMode.Shrink;
        GoUI.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
    }

    /// <summary>
    /// Desktop setup: the canvas renders in screen-space-camera mode on the normal camera, and the
    /// scaler expands to fit the screen.
    /// </summary>
    private void InitNormal()
    {
        GoCameraNormal.SetActive(true);
        GoCameraVR.SetActive(false);
        GoSteamVR.SetActive(false);
        GoCurrentCam = GoCameraNormal;
        GoUI.GetComponent<Canvas>().worldCamera = GoCameraNormal.GetComponent<Camera>();
        GoUI.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        GoUI.GetComponent<CanvasScaler>().screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
    }

    // Use this for initialization
    private void Start()
    {
        // VR is used only when a device is present and the loaded device name is not "None";
        // otherwise the desktop camera is used.
        if (UnityEngine.VR.VRDevice.isPresent && UnityEngine.VR.VRSettings.loadedDevice.ToString() != "None")
        {
            InitOculus();
        }
        else
        {
            InitNormal();
        }
        ToggleSocket();
        TogglePivotInfo();
        ToggleEditPivot();

        GoBodySlots = new GameObject[10];

        SelectModelButton(0);

        // This and CheckSlots repeat work that SelectModelButton(0) has already done for index 0.
        SeperateModelString();

        CheckSlots();

        CheckGender();

        TModelName.text = SSeperatorName[0];
        // Reads the third name part, so the first male prefab's name needs at least two
        // underscores.
        Debug.Log(SSeperatorName[2]);
        GoRightSideBar.SetActive(false);
    }

    public void TurnLeft()
    {
        bTurnLeft = true;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("VRF_Menu");
        }

        // The keypad keys are held rather than pressed, so the canvas scales by 1% per frame.
        // Holding plus for 60 frames gives 1.01^60, about 1.82 times the size. One plus frame
        // followed by one minus frame leaves 0.9999, not exactly 1.
        if (Input.GetKey(KeyCode.KeypadPlus))
        {
            RectTransform GoUIPosition = GoUI.GetComponent<Canvas>().GetComponent<RectTransform>();
            GoUIPosition.localScale = GoUIPosition.localScale * 1.01f;
        }
        if (Input.GetKey(KeyCode.KeypadMinus))
        {
            RectTransform GoUIPosition = GoUI.GetComponent<Canvas>().GetComponent<RectTransform>();
            GoUIPosition.localScale *= 0.99f;
        }

        if (Input.GetKeyDown(KeyCode.LeftAlt) || Input.GetKeyDown(KeyCode.RightAlt))
        {
            if (iAltCount % 2 == 0)
            {
                UIOff();
            }
            else
            {
                UIOn();
            }
            iAltCount += 1;
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (iSpaceCount % 2 == 0)
            {
                TurntableOff();
            }
            else
            {
                TurntableOn();
            }
            iSpaceCount += 1;
        }

        if (Input.GetKeyDown(KeyCode.H))
        {
            ToggleSocket();
        }
        if (Input.GetKeyDown(KeyCode.T))
        {
            ToggleEditPivot();
            EnablePivotInfo(false);
            TogglePivotInfo();
        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            TogglePivotInfo();
            EnableEditPivot(false);
            ToggleEditPivot();
        }

        //Mouse raycast
        Ray ray;
        // The VR camera object may lack a Camera component, so the hidden raycast camera supplies
        // the ray instead.
        if (GoCurrentCam.GetComponent<Camera>() != null)
        {
            ray = GoCurrentCam.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
        }
        else
        {
            ray = GoRaycastOculus.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
        }

        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000.0f))
        {
            // Hovering a collider tagged IsBone gives its BoneBehaviour the gizmos and camera to
            // use, and raises bHoveredBone again on every frame the mouse stays over it.
            if (hit.transform.gameObject.tag == "IsBone")
            {
                hit.transform.gameObject.GetComponent<BoneBehaviour>().GoNormalBoneGizmo = GoNormalBoneGizmo;
                hit.transform.gameObject.GetComponent<BoneBehaviour>().GoHoveredBoneGizmo = GoHoverBoneGizmo;
                if (GoCurrentCam.GetComponent<Camera>() != null)
                {
                    hit.transform.gameObject.GetComponent<BoneBehaviour>().GoCurrentCamera = GoCurrentCam;
                }
                else
                {
                    hit.transform.gameObject.GetComponent<BoneBehaviour>().GoCurrentCamera = GoRaycastOculus;
                }
                hit.transform.gameObject.GetComponent<BoneBehaviour>().bHoveredBone = true;
            }
        }

        // When the selection count reaches two, the model's bone gizmos are rebuilt and the count
        // is cleared.
        if (iSelectedBones >= 2)
        {
            GoCurrentModel.GetComponent<DrawBones>().RemoveBoneGizmos();
            GoCurrentModel.GetComponent<DrawBones>().DrawBoneGizmos();
            iSelectedBones = 0;
        }

        //BoneClick
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray2;
            if (GoCurrentCam.GetComponent<Camera>() != null)
            {
                ray2 = GoCurrentCam.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            }
            else
            {
                ray2 = GoRaycastOculus.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            }
            RaycastHit hit2;

            if (Physics.Raycast(ray2, out hit2, 1000.0f))
            {
                if (hit2.transform.gameObject.tag == "IsBone")
                {
                    // A new click first sends the previously clicked bone back to normal through
                    // its coroutine. The count then restarts, so after any bone click it reads 1.
                    if (iSelectedBones > 0)
                    {
                        StartCoroutine(RayHitLast.transform.gameObject.GetComponent<BoneBehaviour>().SetNormal());
                        iSelectedBones = 0;
                    }
                    iSelectedBones += 1;
                    hit2.transform.gameObject.GetComponent<BoneBehaviour>().GoSelectedBoneGizmo = GoSelectedBoneGizmo;

                    hit2.transform.gameObject.GetComponent<BoneBehaviour>().GoBoneInfo = GoBoneInfoInline;
                    hit2.transform.gameObject.GetComponent<BoneBehaviour>().isSelected();
                    RayHitLast = hit2;

                    // The inline info panel is opened only if it is currently closed;
                    // ShowPoseModeInfoInline toggles it.
                    if (!bShowInfo)
                    {
                        ShowPoseModeInfoInline();
                    }
                }
            }
            print("selectioncount :" + iSelectedBones);
        }

        if (Input.GetMouseButtonDown(2))
        {
            IMouseIcon.color = CBlue;
        }

        if (Input.GetMouseButtonUp(2))
        {
            IMouseIcon.color = CWhite;
        }

        // Releasing the right mouse button closes every sidebar tab (state 0).
        if (Input.GetMouseButtonUp(1))
        {
            SetLeftSidebarStates(0);
        }

        // SetGenderStates sets iTabCount to 1 after choosing male and to 0 after choosing female.
        // So from male, Tab makes it 2 (even) and switches to female; from female it becomes 1
        // (odd) and switches back to male.
        if (Input.GetKeyDown(KeyCode.Tab) && sGender != "Genderless")
        {
            iTabCount += 1;
            if (iTabCount % 2 == 0)
            {
                SetGenderStates(2);
            }
            else
            {
                SetGenderStates(1);
            }
        }

        if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
        {
            // Key 1 opens tab 1 while its button is still clickable. Once the tab is open (button
            // disabled), further presses step to the next model.
            if (BSidebarButtons[1].interactable == true)
            {
                SetLeftSidebarStates(1);
            }
            else
            {
                PositiveModelSwap();
            }
        }
        if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
        {
            // Key 2 opens tab 2 and shows or hides the appearance content according to the model
            // index.
            if (BSidebarButtons[2].interactable == true)
            {
                SetLeftSidebarStates(2);
                CheckVariant();
            }
            else
            {
                iTwoCount += 1;
                if (iTwoCount == 1)
                {
                    for (int i = 0; i <= GoBodySlots.Length - 1; i++)
                    {
                        if (i == 1) //Body = 0, Legs= 1, Arm = 2, Hip = 3
                        {
                            print("isBody");
                        }
                    }
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
        {
            SetLeftSidebarStates(3);
        }
        if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4))
        {
            SetLeftSidebarStates(4);
        }
        if (Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5))
        {
            SetLeftSidebarStates(5);
        }
        if (Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(KeyCode.Keypad6))
        {
            SetLeftSidebarStates(6);
        }
        if (Input.GetKeyDown(KeyCode.Alpha7) || Input.GetKeyDown(KeyCode.Keypad7))
        {
            SetLeftSidebarStates(7);
        }

        // Mirrors the current model's uniform scale each frame; it needs TrCurrentModel, which
        // SelectModel sets.
        fScale = TrCurrentModel.localScale.x;
    }

    /// <summary>
    /// Unity destroys objects at the end of the frame, so the 0.11 s wait lets the previous model
    /// leave the scene before CheckGender searches tags. After that, pose mode is switched on if
    /// its toggle button is off. The inline info panel is toggled only when it is already showing,
    /// which closes it.
    /// </summary>
    private IEnumerator LoadCheck()
    {
        yield return new WaitForSeconds(0.11f);
        CheckGender();

        if (UIToggleButtonPose.bToggle == false)
        {
            UIToggleButtonPose.UIToggle();
            PoseModeDrawBones();
            if (bShowInfo)
            {
                ShowPoseModeInfoInline();
            }
        }
    }

    /// <summary>
    /// Turns bone drawing on by adding DrawBones to the current model, or off by removing its
    /// gizmos and the component. Turning it off also closes the inline info panel if open and
    /// clears the selection count.
    /// </summary>
    public void PoseModeDrawBones()
    {
        if (bDrawBones == false)
        {
            GoCurrentModel.AddComponent<DrawBones>();
            GoCurrentModel.GetComponent<DrawBones>().BoneGizmo = GoNormalBoneGizmo;
        }
        else
        {
            if (GoCurrentModel.GetComponent<DrawBones>() != null)
            {
                GoCurrentModel.GetComponent<DrawBones>().RemoveBoneGizmos();

                Destroy(GoCurrentModel.GetComponent<DrawBones>());
            }
            if (bShowInfo)
            {
                ShowPoseModeInfoInline();
            }
            iSelectedBones = 0;
        }
        bDrawBones = !bDrawBones;
    }

    public void ShowPoseModeInfoInline()
    {
        if (bShowInfo == true)
        {
            GoBoneInfoInline.SetActive(false);
        }
        else
        {
            GoBoneInfoInline.SetActive(true);
        }

        bShowInfo = !bShowInfo;
    }

    /// <summary>
    /// Switches only the socket's MeshRenderer, so the object stays active.
    /// </summary>
    public void ToggleSocket()
    {
        if (bShowSocket == true)
        {
            GoSocket.GetComponent<MeshRenderer>().enabled = false;
        }
        else if (bShowSocket == false)
        {
            GoSocket.GetComponent<MeshRenderer>().enabled = true;
        }
        bShowSocket = !bShowSocket;
    }

    /// <summary>
    /// Sets the flag and the panel directly without toggling. Because the flag means "next toggle
    /// shows", passing false makes the next TogglePivotInfo call hide the panel.
    /// </summary>
    public void EnablePivotInfo(bool ShowPivotInfo)
    {
        bShowPivotInfo = ShowPivotInfo;
        GoPivotInfo.SetActive(ShowPivotInfo);
    }

    /// <summary>
    /// Also refreshes the scale label from the slider, for example 1.5 becomes "SCALE: 1.50".
    /// </summary>
    public void EnableEditPivot(bool ShowEditPivot)
    {
        TCurrentScale.text = "SCALE: " + SModelScale.value.ToString("F2");
        bShowEditPivot = ShowEditPivot;

        GoEditPivot.SetActive(ShowEditPivot);
    }

    /// <summary>
    /// The show branch spawns a grey pivot gizmo at the model's current position and rotation. It
    /// is not parented to the model, so it stays where the model was. The hide branch destroys it.
    /// </summary>
    public void TogglePivotInfo()
    {
        if (bShowPivotInfo == true)
        {
            GoPivotInfo.SetActive(true);
            GoGizmoGrey = (GameObject)Instantiate(GoPivotGrey, GoCurrentModel.transform.position, GoCurrentModel.transform.rotation);

            GetPivotLableTransform();
        }
        else if (bShowPivotInfo == false)
        {
            GoPivotInfo.SetActive(false);
            Destroy(GoGizmoGrey);
        }
        bShowPivotInfo = !bShowPivotInfo;
    }

    /// <summary>
    /// Only changes visibility of the grey gizmo, so it needs TogglePivotInfo to have created one
    /// first.
    /// </summary>
    public void ToggleInfoGizmo()
    {
        if (bShowInfoGizmo == true)
        {
            GoGizmoGrey.SetActive(true);
        }
        else if (bShowInfoGizmo == false)
        {
            GoGizmoGrey.SetActive(false);
        }

        bShowInfoGizmo = !bShowInfoGizmo;
    }

    /// <summary>
    /// Unlike the grey gizmo, the colored gizmo is parented to the model, so it follows edits and
    /// is destroyed along with the model.
    /// </summary>
    public void ToggleEditPivot()
    {
        if (bShowEditPivot == true)
        {
            GoEditPivot.SetActive(true);
            GoGizmoColor = (GameObject)Instantiate(GoPivotGizmo, GoCurrentModel.transform.position, GoCurrentModel.transform.rotation);
            GoGizmoColor.transform.parent = GoCurrentModel.transform;

            GetEditLableTransform();
        }
        else if (bShowEditPivot == false)
        {
            GoEditPivot.SetActive(false);
            Destroy(GoGizmoColor);
        }

        bShowEditPivot = !bShowEditPivot;
    }

    /// <summary>
    /// Models are spawned without a parent, so localPosition here equals world position. Rotation
    /// is read as world Euler angles, formatted to three decimals.
    /// </summary>
    public void GetPivotLableTransform()
    {
        IFInfoPosX.text = GoCurrentModel.transform.localPosition.x.ToString("F3");
        IFInfoPosY.text = GoCurrentModel.transform.localPosition.y.ToString("F3");
        IFInfoPosZ.text = GoCurrentModel.transform.localPosition.z.ToString("F3");

        IFInfoRotX.text = GoCurrentModel.transform.eulerAngles.x.ToString("F3");
        IFInfoRotY.text = GoCurrentModel.transform.eulerAngles.y.ToString("F3");
        IFInfoRotZ.text = GoCurrentModel.transform.eulerAngles.z.ToString("F3");
    }

    /// <summary>
    /// Besides the text, this loads each field's child Slider, which ChangeModelTransform later
    /// reads as the source of the transform.
    /// </summary>
    public void GetEditLableTransform()
    {
        IFEditPosX.text = GoCurrentModel.transform.localPosition.x.ToString("F3");
        IFEditPosY.text = GoCurrentModel.transform.localPosition.y.ToString("F3");
        IFEditPosZ.text = GoCurrentModel.transform.localPosition.z.ToString("F3");

        IFEditRotX.text = GoCurrentModel.transform.eulerAngles.x.ToString("F3");
        IFEditRotY.text = GoCurrentModel.transform.eulerAngles.y.ToString("F3");
        IFEditRotZ.text = GoCurrentModel.transform.eulerAngles.z.ToString("F3");

        IFEditPosX.GetComponentInChildren<Slider>().value = GoCurrentModel.transform.localPosition.x;
        IFEditPosY.GetComponentInChildren<Slider>().value = GoCurrentModel.transform.localPosition.y;
        IFEditPosZ.GetComponentInChildren<Slider>().value = GoCurrentModel.transform.localPosition.z;
        IFEditRotX.GetComponentInChildren<Slider>().value = GoCurrentModel.transform.eulerAngles.x;
        IFEditRotY.GetComponentInChildren<Slider>().value = GoCurrentModel.transform.eulerAngles.y;
        IFEditRotZ.GetComponentInChildren<Slider>().value = GoCurrentModel.transform.eulerAngles.z;
    }

    /// <summary>
    /// The sliders are the source, and the text is rewritten from the transform afterwards. Unity
    /// reports Euler angles in the range 0 to 360, so a rotation slider at -90 shows back as
    /// 270.000.
    /// </summary>
    public void ChangeModelTransform()
    {
        GoCurrentModel.transform.localPosition = new Vector3(IFEditPosX.GetComponentInChildren<Slider>().value, IFEditPosY.GetComponentInChildren<Slider>().value, IFEditPosZ.GetComponentInChildren<Slider>().value);
        GoCurrentModel.transform.eulerAngles = new Vector3(IFEditRotX.GetComponentInChildren<Slider>().value, IFEditRotY.GetComponentInChildren<Slider>().value, IFEditRotZ.GetComponentInChildren<Slider>().value);

        IFEditPosX.text = GoCurrentModel.transform.localPosition.x.ToString("F3");
        IFEditPosY.text = GoCurrentModel.transform.localPosition.y.ToString("F3");
        IFEditPosZ.text = GoCurrentModel.transform.localPosition.z.ToString("F3");

        IFEditRotX.text = GoCurrentModel.transform.eulerAngles.x.ToString("F3");
        IFEditRotY.text = GoCurrentModel.transform.eulerAngles.y.ToString("F3");
        IFEditRotZ.text = GoCurrentModel.transform.eulerAngles.z.ToString("F3");
    }

    public void ChangeModelScale()
    {
        // Uniform scale from the slider: a value of 2 gives (2, 2, 2).
        GoCurrentModel.transform.localScale = Vector3.one * SModelScale.value;
        // The first Rigidbody found in the model is put to sleep, made kinematic and has gravity
        // turned off, so physics does not move the model while it is rescaled.
        if (GoCurrentModel.GetComponentInChildren<Rigidbody>() != null)
        {
            GoCurrentModel.GetComponentInChildren<Rigidbody>().Sleep();
            GoCurrentModel.GetComponentInChildren<Rigidbody>().isKinematic = true;
            GoCurrentModel.GetComponentInChildren<Rigidbody>().useGravity = false;
        }

        TCurrentScale.text = "SCALE: " + SModelScale.value.ToString("F2");
    }

    /// <summary>
    /// Only the fields and sliders receive the spawn point's position and local rotation here; the
    /// model's position and rotation are not assigned in this method. Scale is reset directly on
    /// the model and on the slider.
    /// </summary>
    public void ResetTransform()
    {
        IFEditPosX.text = GoSpawnPoint.transform.position.x.ToString("F3");
        IFEditPosY.text = GoSpawnPoint.transform.position.y.ToString("F3");
        IFEditPosZ.text = GoSpawnPoint.transform.position.z.ToString("F3");

        IFEditRotX.text = GoSpawnPoint.transform.localEulerAngles.x.ToString("F3");
        IFEditRotY.text = GoSpawnPoint.transform.localEulerAngles.y.ToString("F3");
        IFEditRotZ.text = GoSpawnPoint.transform.localEulerAngles.z.ToString("F3");

        IFEditPosX.GetComponentInChildren<Slider>().value = GoSpawnPoint.transform.position.x;
        IFEditPosY.GetComponentInChildren<Slider>().value = GoSpawnPoint.transform.position.y;
        IFEditPosZ.GetComponentInChildren<Slider>().value = GoSpawnPoint.transform.position.z;
        IFEditRotX.GetComponentInChildren<Slider>().value = GoSpawnPoint.transform.localEulerAngles.x;
        IFEditRotY.GetComponentInChildren<Slider>().value = GoSpawnPoint.transform.localEulerAngles.y;
        IFEditRotZ.GetComponentInChildren<Slider>().value = GoSpawnPoint.transform.localEulerAngles.z;

        GoCurrentModel.transform.localScale = Vector3.one;
        SModelScale.value = 1;
    }

    /// <summary>
    /// Wraps at the length of the male array. With four models, index 3 goes to 4, which resets to
    /// 0.
    /// </summary>
    public void PositiveModelSwap()
    {
        iOneCount += 1;

        if (iOneCount >= GoMaleFerals.Length)
        {
            iOneCount = 0;
        }

        SelectModelButton(iOneCount);
    }

    /// <summary>
    /// Wraps below zero to the last index. With four models, 0 goes to -1, which becomes 3.
    /// </summary>
    public void NegativeModelSwap()
    {
        iOneCount -= 1;

        if (iOneCount < 0)
        {
            iOneCount = GoMaleFerals.Length - 1;
        }

        SelectModelButton(iOneCount);
    }

    public void SelectModelButton(int Model)
    {
        // Always spawns from the male array. LoadCheck may later replace the model with the female
        // one through CheckGender.
        SelectModel(GoMaleFerals[Model]);
        GetPivotLableTransform();
        GetEditLableTransform();
        iOneCount = Model;
        SeperateModelString();

        CheckSlots();

        TModelName.text = SSeperatorName[0];

        // The model's tag picks the turntable target depth and the camera's maximum and desired
        // distance: small is 4.5 and 40, medium 5 and 60, huge 8 and 80, and anything else 4.5 and
        // 60.
        if (GoCurrentModel.tag == "ModelSmall")
        {
            GoTargetPoint.transform.localPosition = new Vector3(0, 0, 4.5f);

            GoTurntable.GetComponent<Turntable>().desiredDistance = GoTurntable.GetComponent<Turntable>().maxDistance = 40;
        }
        else if (GoCurrentModel.tag == "ModelMedium")
        {
            GoTargetPoint.transform.localPosition = new Vector3(0, 0, 5f);
            GoTurntable.GetComponent<Turntable>().desiredDistance = GoTurntable.GetComponent<Turntable>().maxDistance = 60;
        }
        else if (GoCurrentModel.tag == "ModelHuge")
        {
            GoTargetPoint.transform.localPosition = new Vector3(0, 0, 8f);
            GoTurntable.GetComponent<Turntable>().desiredDistance = GoTurntable.GetComponent<Turntable>().maxDistance = 80;
        }
        else
        {
            GoTargetPoint.transform.localPosition = new Vector3(0, 0, 4.5f);
            GoTurntable.GetComponent<Turntable>().desiredDistance = GoTurntable.GetComponent<Turntable>().maxDistance = 60;
        }

        StartCoroutine(LoadCheck());
    }

    /// <summary>
    /// The two genders read different slots of GoRaptorVariants. Variant 0 gives element 0 for
    /// female and element 1 for male.
    /// </summary>
    public void SelectVariantButton(int Variant)
    {
        if (sGender == "Female")
        {
            //Female Variant
            print("SetFemaleVariant");
            SelectModel(GoRaptorVariants[Variant]);
        }
        else
        {
            print("SetMaleVariant");
            SelectModel(GoRaptorVariants[Variant + 1]);
        }
    }

    /// <summary>
    /// Replaces the current model: destroy it, spawn the prefab at the spawn point using that
    /// point's local rotation, then apply the scale slider.
    /// </summary>
    public void SelectModel(GameObject SelectedModel)
    {
        Destroy(GoCurrentModel);
        GoCurrentModel = (GameObject)Instantiate(SelectedModel, GoSpawnPoint.position, GoSpawnPoint.localRotation);
        TrCurrentModel = GoCurrentModel.transform;

        ChangeModelScale();

        print(GoCurrentModel.name);

        // If bones were being drawn, the flag is cleared so that PoseModeDrawBones takes its add
        // branch. That attaches DrawBones to the new model and sets the flag back to true.
        if (bDrawBones)
        {
            bDrawBones = false;
            PoseModeDrawBones();
            print("test");
        }
    }

    /// <summary>
    /// Searches the whole scene, with Male checked first, so a scene holding both tags resolves to
    /// male. Choosing male or female respawns the model from that gender's array at iOneCount.
    /// </summary>
    public void CheckGender()
    {
        if (GameObject.FindGameObjectWithTag("Male"))
        {
            SetGenderStates(1);
        }
        else if (GameObject.FindGameObjectWithTag("Female"))
        {
            SetGenderStates(2);
        }
        else
        {
            //DefaultGender
            SetGenderStates(0);
        }
    }
    /// <summary>
    /// Appearance content is offered only for the model at index 0; all other models show the text
    /// object instead.
    /// </summary>
    public void CheckVariant()
    {
        if (iOneCount == 0)
        {
            GoAppearContent.SetActive(true);
            GoAppearText.SetActive(false);
        }
        else
        {
            GoAppearContent.SetActive(false);
            GoAppearText.SetActive(true);
        }
    }

    /// <summary>
    /// Searches only direct children tagged HasSlots and their own children. Each slot tag stores
    /// into a fixed index (body 0, legs 1, arms 2, hip 3), and every slot found is hidden. Indices
    /// with no matching child keep their previous value.
    /// </summary>
    public void CheckSlots()
    {
        foreach (Transform child in GoCurrentModel.transform)
        {
            if (child.gameObject.tag == "HasSlots")
            {
                foreach (Transform grandchild in child)
                {
                    if (grandchild.gameObject.tag == "Slot_Body")
                    {
                        GoBodySlots[0] = grandchild.gameObject;
                        GoBodySlots[0].SetActive(false);
                    }
                    if (grandchild.gameObject.tag == "Slot_Legs")
                    {
                        GoBodySlots[1] = grandchild.gameObject;
                        GoBodySlots[1].SetActive(false);
                    }
                    if (grandchild.gameObject.tag == "Slot_Arms")
                    {
                        GoBodySlots[2] = grandchild.gameObject;
                        GoBodySlots[2].SetActive(false);
                    }
                    if (grandchild.gameObject.tag == "Slot_Hip")
                    {
                        GoBodySlots[3] = grandchild.gameObject;
                        GoBodySlots[3].SetActive(false);
                    }
                }
            }
        }
    }

    public void SeperateModelString()
    {
        // Uses the male prefab's name even while a female model is showing; "A_B_C" gives {"A",
        // "B", "C"}.
        SSeperatorName = GoMaleFerals[iOneCount].name.Split('_');
    }

    public void UIOff()
    {
        GoUI.SetActive(false);
    }

    public void UIOn()
    {
        GoUI.SetActive(true);
    }

    public void TurntableOff()
    {
        GoTurntable.GetComponent<Turntable>().enabled = false;
    }

    public void TurntableOn()
    {
        GoTurntable.GetComponent<Turntable>().enabled = true;
    }

    /// <summary>
    /// 0 hides the gender panel and enables both gender buttons. 1 and 2 respawn the male or female
    /// model at iOneCount and disable the button for the chosen gender. Any other value changes
    /// nothing.
    /// </summary>
    public void SetGenderStates(int ButtonID)
    {
        if (ButtonID == 0)
        {
            sGender = "Genderless";

            GoGender.SetActive(false);
            iTabCount = 0;
            BGenderButtons[1].interactable = true;
            BGenderButtons[2].interactable = true;
        }
        else if (ButtonID == 1)
        {
            GoGender.SetActive(true);
            sGender = "Male";
            SelectModel(GoMaleFerals[iOneCount]);
            TGender.text = sGender;

            BGenderButtons[1].interactable = false;
            BGenderButtons[2].interactable = true;
            iTabCount = 1;
        }
        else if (ButtonID == 2)
        {
            GoGender.SetActive(true);
            sGender = "Female";
            SelectModel(GoFemaleFerals[iOneCount]);
            TGender.text = sGender;

            BGenderButtons[1].interactable = true;
            BGenderButtons[2].interactable = false;
            iTabCount = 0;
        }
    }

    /// <summary>
    /// State 0 re-enables every button, hides the right sidebar and hides only content 0. State k
    /// disables button k, shows content k as the scroll view's content, copies the button's label
    /// into the title, and hides every other content. GoContent must be at least as long as
    /// BSidebarButtons.
    /// </summary>
    public void SetLeftSidebarStates(int ButtonID)
    {
        for (int i = 0; i <= BSidebarButtons.Length - 1; i++)
        {
            if (ButtonID == 0 && i != 0)
            {
                BSidebarButtons[i].interactable = true;
                GoRightSideBar.SetActive(false);
            }
            else if (ButtonID == i && ButtonID != 0)
            {
                TSelectionName.text = BSidebarButtons[i].GetComponentInChildren<Text>().text;
                BSidebarButtons[i].interactable = false;

                GoContent[i].SetActive(true);

                GoScrollRect.GetComponent<ScrollRect>().content = GoContent[i].GetComponent<RectTransform>();

                GoRightSideBar.SetActive(true);
            }
            else if (BSidebarButtons[i] != null)
            {
                BSidebarButtons[i].interactable = true;
                GoContent[i].SetActive(false);
            }
        }
    }
}
