/*
 * Builds each scene in code when EngineHost.Load calls the builder registered under its name: the
 * menu, the kennels or the gallery. Every object comes from Obj, and the helpers below it add one
 * UI component each (Text, Button with an Image, Slider, InputField) or assemble gizmo, model and
 * pickup objects. The builders fill the public fields of MainMenu, UIGalleryControl and BoneInfo
 * with these objects and hook button clicks and slider changes to their methods, so Host can drive
 * a script by clicking or sliding an object by name. Gizmos, models and two of the bone info
 * panels go through EngineHost.Prefab, which takes them out of the scene so the scripts only
 * reference them.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the three scenes in code, as their scene files would hold them: objects, components, tags,
/// inspector values and UI events. Models and gizmos are prefabs outside the scene; art is blank
/// named placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Registering a name again replaces its builder, and loading an unregistered name writes an
    /// error and builds nothing.
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterScene("VRF_Menu", BuildMenu);
        EngineHost.RegisterScene("VRF_Gallery", BuildGallery);
        EngineHost.RegisterScene("VRF_Kennels", BuildKennels);
    }

    public static void BuildMenu()
    {
        MainMenu menu = Obj("Menu").AddComponent<MainMenu>();
        menu.GoNormaleCamera = Obj("Camera", null, 0, 1, -10);
        // The MainCamera tag lets Camera.main, and so Host's pointer lookup, find this camera
        // rather than the untagged VRCamera.
        menu.GoNormaleCamera.tag = "MainCamera";
        menu.GoNormaleCamera.AddComponent<Camera>();
        menu.GoVRCamera = Obj("VRRig", null, 0, 1, -10);
        Obj("VRCamera", menu.GoVRCamera).AddComponent<Camera>();
        menu.GoSteamVR = Obj("SteamVR");
        GameObject canvas = menu.GoCanvas = Obj("Canvas", null, ui: true);
        canvas.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        menu.TVRDevice = Label("DeviceText", canvas, "");
        menu.GoPanelMain = Obj("PanelMain", canvas, ui: true);
        // Each button is named after its command, so a line such as click Kennels runs
        // menu.LoadKennels.
        Btn("Kennels", menu.GoPanelMain, menu.LoadKennels);
        Btn("Gallery", menu.GoPanelMain, menu.LoadGallery);
        Btn("Quit", menu.GoPanelMain, menu.QuitVRFerals);
        menu.GoPanelSupport = Obj("PanelSupport", canvas, ui: true);
        Btn("Support", menu.GoPanelSupport, menu.SelectSupport);
        GameObject cryptor = menu.GoPanelCryptor = Obj("PanelCryptor", canvas, ui: true);
        Btn("Back", cryptor, menu.SelectMain);
        foreach ((string name, UnityAction select) in new (string, UnityAction)[] { ("BTC", menu.SelectBTC), ("DOGE", menu.SelectDOGE) })
        {
            Button wallet = Btn(name, cryptor, select);
            // Each wallet's listeners run in this order: the select action added by Btn first,
            // then IdentifyButton.
            UIButtonClicked clicked = wallet.gameObject.AddComponent<UIButtonClicked>();
            wallet.onClick.AddListener(clicked.IdentifyButton);
            // Host.Click calls isSelected when the wallet becomes the selected button and
            // isDeSelected when another button takes over, both before onClick; a first click on
            // BTC therefore runs isSelected, SelectBTC, then IdentifyButton.
            Host.EventTriggers[wallet.gameObject] = (clicked.isSelected, clicked.isDeSelected);
        }
        menu.TBTCWallet = Label("BTCWallet", cryptor, "");
        menu.TDOGEWallet = Label("DOGEWallet", cryptor, "");
        menu.TCryptoText = Label("CryptoText", cryptor, "Pick a wallet to copy its address.");
        // The panel is deactivated after its children are added, so they are all inactive in the
        // hierarchy and Host.Click refuses them until the panel is switched on.
        cryptor.SetActive(false);
        menu.GoLableFooter = Btn("Footer", canvas, menu.SelectPatreon).gameObject;
        menu.TFooter = Label("FooterText", menu.GoLableFooter, "Support the project");
    }

    public static void BuildKennels()
    {
        // The camera stands at (0, 1, 0) with no rotation, so it looks along +z towards the two
        // items placed at z 5.
        GameObject camera = Obj("Camera", null, 0, 1, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<PickupItem>();
        Item("Crate", 0, 5);
        Item("Ball", 3, 5);
        // The post has a Collider but no Rigidbody and no PickupItem tag, unlike the two items.
        Obj("Post", null, 0, 1, -5).AddComponent<Collider>();
    }

    public static void BuildGallery()
    {
        UIGalleryControl gallery = Obj("Gallery").AddComponent<UIGalleryControl>();
        gallery.GoSpawnPoint = Obj("SpawnPoint").transform;
        // The target's parent turns its local z upwards, the axis along which the script sets its height.
        GameObject platform = Obj("Platform");
        platform.transform.localEulerAngles = new Vector3(270, 0, 0);
        // With the parent's 270° turn about x, local (0, 0, 4.5) lands at world (0, 4.5, 0), level
        // with the turntable rig.
        gallery.GoTargetPoint = Obj("TargetPoint", platform, 0, 0, 4.5f).transform;
        // The rig starts about where Turntable's Update puts it: the target (0, 4.5, 0) minus
        // forward (0, 0, 1) times the default desiredDistance of 60 gives (0, 4.5, -60).
        gallery.GoTurntable = Obj("TurntableRig", null, 0, 4.5f, -60);
        // TrTarget must be set before the first frame, because Turntable.Update reads its position
        // on every frame.
        gallery.GoTurntable.AddComponent<Turntable>().TrTarget = gallery.GoTargetPoint;
        // Both camera objects are children of the rig, so the turntable carries them round the
        // target.
        gallery.GoCameraNormal = Obj("Camera", gallery.GoTurntable);
        gallery.GoCameraNormal.tag = "MainCamera";
        gallery.GoCameraNormal.AddComponent<Camera>();
        gallery.GoCameraNormal.AddComponent<PickupItem>();
        gallery.GoCameraVR = Obj("VRRig", gallery.GoTurntable);
        Obj("RaycastCamera", gallery.GoCameraVR).AddComponent<Camera>();
        gallery.GoSteamVR = Obj("SteamVR");
        gallery.GoSocket = Obj("Socket");
        gallery.GoSocket.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material { name = "Socket" } };
        gallery.GoPivotGizmo = Gizmo("PivotGizmo");
        gallery.GoPivotGrey = Gizmo("PivotGrey");
        gallery.GoNormalBoneGizmo = Gizmo("NormalBoneGizmo");
        gallery.GoHoverBoneGizmo = Gizmo("HoverBoneGizmo");
        gallery.GoSelectedBoneGizmo = Gizmo("SelectedBoneGizmo");
        gallery.CBlue = new Color(0, 0, 1);
        gallery.CWhite = new Color(1, 1, 1);
        // One unsized model, with no size tag and no gender child, fills the last slot of both the
        // male and the female arrays, so index 3 is the same object in each.
        GameObject plain = Model("Blob_Plain_Unsized", null, null);
        // Indexes 0, 1 and 2 hold the small, medium and huge models; the four raptor variants are
        // all tagged ModelSmall.
        gallery.GoMaleFerals = new[] { Model("Raptor_Male_Small", "ModelSmall", "Male"), Model("Wolf_Male_Medium", "ModelMedium", "Male"), Model("Dragon_Male_Huge", "ModelHuge", "Male"), plain };
        gallery.GoFemaleFerals = new[] { Model("Raptor_Female_Small", "ModelSmall", "Female"), Model("Wolf_Female_Medium", "ModelMedium", "Female"), Model("Dragon_Female_Huge", "ModelHuge", "Female"), plain };
        gallery.GoRaptorVariants = new[] { Model("Feathered_Female_Small", "ModelSmall", "Female"), Model("Feathered_Male_Small", "ModelSmall", "Male"), Model("Striped_Female_Small", "ModelSmall", "Female"), Model("Striped_Male_Small", "ModelSmall", "Male") };

        GameObject ui = gallery.GoUI = Obj("GalleryUI", null, ui: true);
        ui.AddComponent<Canvas>();
        ui.AddComponent<CanvasScaler>();
        gallery.IMouseIcon = Obj("MouseIcon", ui, ui: true).AddComponent<Image>();
        gallery.TModelName = Label("ModelName", ui, "");
        gallery.GoRightSideBar = Obj("RightSidebar", ui, ui: true);
        gallery.TSelectionName = Label("SelectionName", gallery.GoRightSideBar, "");
        gallery.GoScrollRect = Obj("ScrollView", gallery.GoRightSideBar, ui: true);
        gallery.GoScrollRect.AddComponent<ScrollRect>();
        // Tab i opens content i: Tab1 is the Model tab, whose ModelContent holds the model
        // buttons, and Tab2 is the Appearance tab.
        string[] tabs = { "Close", "Model", "Appearance", "Pose", "Pivot", "Scene", "Camera", "Settings" };
        gallery.BSidebarButtons = new Button[tabs.Length];
        gallery.GoContent = new GameObject[tabs.Length];
        for (int i = 0; i < tabs.Length; i++)
        {
            // Copies the index for the lambda; capturing i itself would give every tab the value 8
            // that i holds after the loop.
            int n = i;
            gallery.BSidebarButtons[i] = Btn("Tab" + i, ui, () => gallery.SetLeftSidebarStates(n));
            Label("Tab" + i + "Label", gallery.BSidebarButtons[i].gameObject, tabs[i]);
            gallery.GoContent[i] = Obj(tabs[i] + "Content", gallery.GoScrollRect, ui: true);
        }
        for (int i = 0; i < gallery.GoMaleFerals.Length; i++)
        {
            int n = i;
            Btn("Model" + i, gallery.GoContent[1], () => gallery.SelectModelButton(n));
        }
        Btn("Next", gallery.GoContent[1], gallery.PositiveModelSwap);
        Btn("Previous", gallery.GoContent[1], gallery.NegativeModelSwap);
        gallery.GoAppearContent = Obj("AppearContent", gallery.GoContent[2], ui: true);
        Btn("Variant0", gallery.GoAppearContent, () => gallery.SelectVariantButton(0));
        Btn("Variant2", gallery.GoAppearContent, () => gallery.SelectVariantButton(2));
        gallery.GoAppearText = Label("AppearText", gallery.GoContent[2], "No appearance options for this model.").gameObject;
        // The button is built with no click. The toggle listener is added first, so bToggle is
        // already flipped and the button's Image already recoloured when PoseModeDrawBones runs.
        Button pose = Btn("Pose", gallery.GoContent[3], null);
        gallery.UIToggleButtonPose = pose.gameObject.AddComponent<UIToggleButton>();
        gallery.UIToggleButtonPose.CToggleOn = new Color(0, 1, 0);
        gallery.UIToggleButtonPose.CToggleOff = new Color(1, 1, 1);
        pose.onClick.AddListener(gallery.UIToggleButtonPose.UIToggle);
        pose.onClick.AddListener(gallery.PoseModeDrawBones);
        Btn("PoseInfo", gallery.GoContent[3], gallery.ShowPoseModeInfoInline);

        gallery.GoGender = Obj("GenderPanel", ui, ui: true);
        gallery.BGenderButtons = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            int n = i;
            gallery.BGenderButtons[i] = Btn("Gender" + i, gallery.GoGender, () => gallery.SetGenderStates(n));
        }
        gallery.TGender = Label("GenderText", gallery.GoGender, "");

        GameObject toolbar = Obj("Toolbar", ui, ui: true);
        // The slider runs from 0.1 to 3 and starts at 1; its listener drops the new value and
        // calls ChangeModelScale with no argument.
        gallery.SModelScale = Sld("ScaleSlider", toolbar, 0.1f, 3, 1, v => gallery.ChangeModelScale());
        gallery.TCurrentScale = Label("ScaleText", toolbar, "");
        Btn("Socket", toolbar, gallery.ToggleSocket);
        Btn("PivotInfoButton", toolbar, gallery.TogglePivotInfo);
        Btn("EditPivotButton", toolbar, gallery.ToggleEditPivot);
        Btn("InfoGizmo", toolbar, gallery.ToggleInfoGizmo);
        Btn("Reset", toolbar, gallery.ResetTransform);
        Btn("TurnLeft", toolbar, gallery.TurnLeft);
        Btn("UIOn", toolbar, gallery.UIOn);
        Btn("UIOff", toolbar, gallery.UIOff);
        Btn("TurntableOn", toolbar, gallery.TurntableOn);
        Btn("TurntableOff", toolbar, gallery.TurntableOff);
        GameObject info = gallery.GoPivotInfo = Obj("PivotInfo", toolbar, ui: true);
        (gallery.IFInfoPosX, gallery.IFInfoPosY, gallery.IFInfoPosZ) = (Field("InfoPosX", info), Field("InfoPosY", info), Field("InfoPosZ", info));
        (gallery.IFInfoRotX, gallery.IFInfoRotY, gallery.IFInfoRotZ) = (Field("InfoRotX", info), Field("InfoRotY", info), Field("InfoRotZ", info));
        GameObject edit = gallery.GoEditPivot = Obj("EditPivot", toolbar, ui: true);
        // Each edit field gets a child slider centred on 0 and named after the field with Slider
        // appended, whose changes call ChangeModelTransform; position sliders span ±100 and
        // rotation sliders ±360.
        InputField EditField(string name, float range)
        {
            InputField field = Field(name, edit);
            Sld(name + "Slider", field.gameObject, -range, range, 0, v => gallery.ChangeModelTransform());
            return field;
        }
        (gallery.IFEditPosX, gallery.IFEditPosY, gallery.IFEditPosZ) = (EditField("EditPosX", 100), EditField("EditPosY", 100), EditField("EditPosZ", 100));
        (gallery.IFEditRotX, gallery.IFEditRotY, gallery.IFEditRotZ) = (EditField("EditRotX", 360), EditField("EditRotY", 360), EditField("EditRotZ", 360));

        // Both of these bone info panels are prefabs with no parent, outside the scene; the inline
        // panel below stays in the UI but hidden.
        gallery.GoBoneInfo = EngineHost.Prefab(Obj("BoneInfo", null, ui: true));
        gallery.GoBoneInfoVR = EngineHost.Prefab(Obj("BoneInfoVR", null, ui: true));
        GameObject inline = gallery.GoBoneInfoInline = Obj("BoneInfoInline", ui, ui: true);
        BoneInfo bone = inline.AddComponent<BoneInfo>();
        bone.TBoneHeaderText = Label("BoneHeader", inline, "");
        bone.RTLable = (RectTransform)Obj("BoneLabel", inline, ui: true).transform;
        // Each axis slider spans 0 to 360, starts at 0 and, on change, runs its reader and then
        // its change handler: moving LocalX calls GetLocalRotX, then LocalRotChanged.
        Slider Axis(string name, UnityAction read, UnityAction changed) => Sld(name, inline, 0, 360, 0, v => { read(); changed(); });
        (bone.SlLocalX, bone.SlLocalY, bone.SlLocalZ) = (Axis("LocalX", bone.GetLocalRotX, bone.LocalRotChanged), Axis("LocalY", bone.GetLocalRotY, bone.LocalRotChanged), Axis("LocalZ", bone.GetLocalRotZ, bone.LocalRotChanged));
        (bone.SlGlobalX, bone.SlGlobalY, bone.SlGlobalZ) = (Axis("GlobalX", bone.GetGlobalRotX, bone.GlobalRotChanged), Axis("GlobalY", bone.GetGlobalRotY, bone.GlobalRotChanged), Axis("GlobalZ", bone.GetGlobalRotZ, bone.GlobalRotChanged));
        (bone.TLocalX, bone.TLocalY, bone.TLocalZ) = (Label("LocalXText", inline, ""), Label("LocalYText", inline, ""), Label("LocalZText", inline, ""));
        (bone.TGlobalX, bone.TGlobalY, bone.TGlobalZ) = (Label("GlobalXText", inline, ""), Label("GlobalYText", inline, ""), Label("GlobalZText", inline, ""));
        Btn("CloseBoneInfo", inline, bone.CloseBoneInfo);
        inline.SetActive(false);
    }

    /// <summary>
    /// Makes a named object under parent, or at the root when parent is null, with local position
    /// (x, y, z), no rotation and unit scale; with ui set it adds a RectTransform first.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool ui = false)
    {
        GameObject g = new GameObject { name = name };
        if (ui) g.AddComponent<RectTransform>();
        // The parent is set before the local values, so x, y and z are relative to it.
        g.transform.parent = parent ? parent.transform : null;
        g.transform.localPosition = new Vector3(x, y, z);
        g.transform.localRotation = Quaternion.identity;
        g.transform.localScale = Vector3.one;
        return g;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text label = Obj(name, parent, ui: true).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Every button gets an Image, which UIToggleButton recolours through GetComponent; a null
    /// click adds no listener.
    /// </summary>
    static Button Btn(string name, GameObject parent, UnityAction click)
    {
        GameObject g = Obj(name, parent, ui: true);
        g.AddComponent<Image>();
        Button button = g.AddComponent<Button>();
        if (click != null) button.onClick.AddListener(click);
        return button;
    }

    /// <summary>
    /// Min and max are set before the value, and the listener is added last, so setting the
    /// starting value fires no callback.
    /// </summary>
    static Slider Sld(string name, GameObject parent, float min, float max, float value, UnityAction<float> changed)
    {
        Slider slider = Obj(name, parent, ui: true).AddComponent<Slider>();
        (slider.minValue, slider.maxValue, slider.value) = (min, max, value);
        slider.onValueChanged.AddListener(changed);
        return slider;
    }

    static InputField Field(string name, GameObject parent) => Obj(name, parent, ui: true).AddComponent<InputField>();

    static GameObject Gizmo(string name)
    {
        GameObject g = Obj(name);
        g.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = name };
        g.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material { name = name } };
        return EngineHost.Prefab(g);
    }

    /// <summary>A model: size tag, a child tagged with its gender, the four slots and a chain of three bones.</summary>
    static GameObject Model(string name, string size, string gender)
    {
        GameObject model = Obj(name);
        model.tag = size ?? "Untagged";
        // A null size gives Untagged, and a null gender adds no body child; otherwise the gender
        // Male, for example, adds MaleBody tagged Male.
        if (gender != null) Obj(gender + "Body", model).tag = gender;
        GameObject slots = Obj("Slots", model);
        slots.tag = "HasSlots";
        foreach (string slot in new[] { "Slot_Body", "Slot_Legs", "Slot_Arms", "Slot_Hip" }) Obj(slot, slots).tag = slot;
        GameObject bone = model;
        foreach (string boneName in new[] { "Hip", "Spine", "Head" })
        {
            // Each bone hangs under the previous one: Hip 2.5 above the model, Spine 2 above Hip
            // and Head 2 above Spine, so Head sits 6.5 up in model space.
            bone = Obj(boneName, bone, 0, bone == model ? 2.5f : 2, 0);
            // The Rigidbody is what marks a bone for DrawBones, which takes every Rigidbody under
            // the model.
            bone.AddComponent<Rigidbody>();
            bone.AddComponent<Collider>().radius = 0.8f;
        }
        return EngineHost.Prefab(model);
    }

    /// <summary>A thing to pick up: a Rigidbody with a Collider, and a child with a Collider.</summary>
    static void Item(string name, float x, float z)
    {
        GameObject item = Obj(name, null, x, 1, z);
        item.tag = "PickupItem";
        item.AddComponent<Rigidbody>();
        item.AddComponent<Collider>();
        // The handle is a trigger collider of radius 0.2, placed 0.2 above the item's centre.
        Collider handle = Obj(name + "Handle", item, 0, 0.2f, 0).AddComponent<Collider>();
        (handle.radius, handle.isTrigger) = (0.2f, true);
    }
}
