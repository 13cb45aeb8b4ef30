/*
 * Checks the start menu: most tests start it with Play.Menu, with or without a headset, play input
 * lines through Play.Lines and check panels, texts, stored preferences, the loaded scene and the
 * quit flag. Text printed by the stub services, and lines the menu logs, is matched in the value
 * Play.Lines returns.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartPicksTheDesktopCameraWithoutAHeadsetAndTheRigWithOne()
    {
        Play.Menu();
        Play.Lines("");
        Assert.Equal((true, false, false), (Play.Obj("Camera").activeSelf, Play.Obj("VRRig").activeSelf, Play.Obj("SteamVR").activeSelf));
        Assert.StartsWith("No VR Device Detected:", Play.Get<Text>("DeviceText").text);
        Assert.Equal("Camera", Play.Get<Canvas>("Canvas").worldCamera.name);

        Play.Menu(vr: true);
        Play.Lines("");
        Assert.Equal((false, true), (Play.Obj("Camera").activeSelf, Play.Obj("VRRig").activeSelf));
        Assert.Contains("Rift CV1", Play.Get<Text>("DeviceText").text);
        Assert.Equal("VRCamera", Play.Get<Canvas>("Canvas").worldCamera.name);
    }

    [Fact]
    public void SupportShowsTheCryptorPanelAloneAndBackShowsTheOthers()
    {
        Play.Menu();
        Play.Lines("click Support");
        Assert.Equal((true, false, false), (Play.Obj("PanelCryptor").activeSelf, Play.Obj("PanelMain").activeSelf, Play.Obj("PanelSupport").activeSelf));
        Play.Lines("click Back");
        Assert.Equal((false, true, true), (Play.Obj("PanelCryptor").activeSelf, Play.Obj("PanelMain").activeSelf, Play.Obj("PanelSupport").activeSelf));
    }

    [Fact]
    public void TheFooterOpensTheDonationPageAndSaysThanks()
    {
        Play.Menu();
        // The stub's Application.OpenURL prints its URL after the words open URL, and the check
        // looks for that text in what Play.Lines returns.
        Assert.Contains("open URL https://donate.example/project", Play.Lines("click Footer"));
        Assert.Equal("Thanks for your support! :3", Play.Get<Text>("FooterText").text);
    }

    [Theory]
    [InlineData("BTC")]
    [InlineData("DOGE")]
    public void AWalletButtonShowsItsAddressAndCopiesIt(string coin)
    {
        Play.Menu();
        Play.Lines("click Support", "click " + coin);
        Assert.Equal(coin + "_WALLET_ADDRESS_PLACEHOLDER", Play.Get<Text>(coin + "Wallet").text);
        Assert.Equal(coin + " Wallet adresse copied to your clipboard. :3", Play.Get<Text>("CryptoText").text);
        Assert.Equal(coin + "_WALLET_ADDRESS_PLACEHOLDER", GUIUtility.systemCopyBuffer);
    }

    [Fact]
    public void AWalletButtonLocksAfterOneClickAndSelectingAnotherDeselectsIt()
    {
        Play.Menu();
        // Each logged word is looked for in the output of the click that should produce it. The
        // first click selects and locks BTC, a second click on it is refused, and clicking DOGE
        // deselects BTC.
        Assert.Contains("isSelected", Play.Lines("click Support", "click BTC"));
        Assert.False(Play.Get<Button>("BTC").interactable);
        Assert.Equal(new Color(255, 255, 255), Play.Get<Image>("BTC").color);
        Assert.Contains("BTC can't be clicked", Play.Lines("click BTC"));
        Assert.Contains("isDeSelected", Play.Lines("click DOGE"));
    }

    [Theory]
    [InlineData(false, "Alpha1", "Crate", 1)]
    [InlineData(false, "Keypad1", "Crate", 1)]
    [InlineData(true, "click Kennels", "Crate", 0)]
    [InlineData(false, "click Gallery", "GalleryUI", 1)]
    [InlineData(true, "Keypad2", "GalleryUI", 0)]
    public void TheSceneKeysAndButtonsStoreTheCameraAndLoadTheScene(bool vr, string line, string loaded, int sceneCamera)
    {
        Play.Menu(vr);
        // The stub's PlayerPrefs is static and GetInt gives 0 for a missing key, so -1 is stored
        // first. Otherwise the headset rows, which expect 0, would pass with nothing written.
        PlayerPrefs.SetInt("SceneCamera", -1);
        Play.Lines(line);
        // A loaded scene is recognised by an object in it: Crate for the kennels and GalleryUI for
        // the gallery. SceneCamera is then expected to be 1 without a headset and 0 with one.
        Assert.NotNull(Play.Obj(loaded));
        Assert.Equal(sceneCamera, PlayerPrefs.GetInt("SceneCamera"));
    }

    [Fact]
    public void EscapeInTheGalleryComesBackToTheMenu()
    {
        Play.Gallery();
        Play.Lines("Escape");
        Assert.NotNull(Play.Obj("Menu"));
    }

    [Theory]
    [InlineData("Escape")]
    [InlineData("click Quit")]
    public void EscapeOrQuitEndsTheGame(string line)
    {
        Play.Menu();
        Play.Lines(line);
        Assert.True(EngineHost.quit);
    }
}
