/*
 * Drives the Launcher through the stub engine: each test builds a GameManager and a Launcher, runs
 * one frame so Start fires, then sends messages or steps frames and checks the scene, the captured
 * console output or static state. The scene, started set and Application fields are static, so
 * objects and values from earlier tests remain.
 */
using GameResUpdate;
using NetFrame.Tcp;
using UnityEngine;
using Xunit;

public class LauncherTests
{
    /// <summary>
    /// The update-check reply with its isForce value left open; tests append "1" for a forced
    /// update, or "0" and more fields to go on.
    /// </summary>
    const string Answer = "isSuccess#=#equal#=#1#&#and#&#needUpdate#=#equal#=#1#&#and#&#isForce#=#equal#=#";
    System.IO.StringWriter mLog = new();

    public LauncherTests() => System.Console.SetOut(mLog);

    static GameObject Make()
    {
        new GameObject("GameManager");
        GameObject lLauncher = new GameObject("Launcher");
        lLauncher.AddComponent<Launcher>();
        // Starts every component not yet started, including those left in the scene by earlier
        // tests.
        GameObject.Frame(0);
        return lLauncher;
    }

    static UITexture Background() => GameObject.Find("BeiJing").GetComponent<UITexture>();

    [Fact]
    public void LoadingScreenAndStrings()
    {
        Make();
        Assert.True(GameObject.Find("BeiJing").activeSelf);
        Assert.Equal("正在加载", PublicInfo.GetLauncherStrHandle("Loading"));
        Assert.Equal("None", PublicInfo.GetLauncherStrHandle("None"));
        Background().mainTexture = null;
        GameObject.Frame(3);
        // After three seconds the test expects a new background texture whose name starts with
        // Luncher_Loading_.
        Assert.StartsWith("Luncher_Loading_", Background().mainTexture.name);
    }

    [Fact]
    public void StartInitsSdkOnDeviceOnly()
    {
        // Application.platform is never reset between tests, so this test sets Android back
        // itself.
        Application.platform = RuntimePlatform.WindowsEditor;
        Make();
        Assert.DoesNotContain("SdkInit", mLog.ToString());
        Application.platform = RuntimePlatform.Android;
        Make();
        Assert.Contains("SdkInit", mLog.ToString());
    }

    [Fact]
    public void ForcedUpdateStaysOnLoadingScreen()
    {
        GameObject lLauncher = Make();
        lLauncher.SendMessage("CBCheckUpdateFinish", Answer + "1");
        Assert.Contains("AdjustTrackEvent(2gyzso)", mLog.ToString());
        Assert.Null(lLauncher.GetComponent<GameResUpdateMng>());
    }

    [Fact]
    public void ResourceUpdateEntersGame()
    {
        Make().SendMessage("CBCheckUpdateFinish", Answer + "0#&#and#&#skipped");
        // Each Frame starts any component it has not seen yet, so components added while the
        // message was handled run Start here.
        GameObject.Frame(0);
        GameObject.Frame(0);
        Assert.Contains("Game started", mLog.ToString());
    }

    [Fact]
    public void ConfirmQuits()
    {
        Make().SendMessage("MsgBoxConfirmButtonOnClick", null);
        Assert.True(Application.hasQuit);
    }
}
