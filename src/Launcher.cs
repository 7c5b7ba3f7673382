/*
 * Boots the game client. Awake instantiates the UI Root prefab and shows a random loading
 * background, which Update swaps every three seconds. Start initialises the Android SDK through a
 * chain of forwarding methods. When the SDK's update-check result allows it, a GameResUpdateMng
 * component is added. Its finish handler loads code assemblies from asset bundles and attaches
 * GameManager.
 */
using System;
using System.Collections.Generic;
using MobileGameDemo;
using UnityEngine;
using OBBResUpdate;
using GameResUpdate;
using NetFrame.Tcp;
using System.Reflection;

public class Launcher : MonoBehaviour {
    const string SDK_JAVA_CLASS = "com.obvatra.sdkconnector.Connector";

    /// <summary>
    /// Loads from Resources at "&lt;GetLauStr result&gt;/&lt;name&gt;"; a missing asset or one that
    /// is not a GameObject yields null.
    /// </summary>
    public static GameObject GetPrefab(string name) {        
        return Resources.Load(string.Format("{0}/{1}", FontTextPropertyMgr.GetLauStr(), name)) as GameObject;
    }

    void Awake()
    {
        PublicInfo.GetLauncherStrHandle = FontTextPropertyMgr.GetStr;

        (GameObject.Instantiate(GetPrefab("UI Root")) as GameObject).name = "UI Root";

        // Instantiate names the copy "UI Root(Clone)", so the rename above is what lets
        // GameObject.Find("UI Root") locate it here and in EnterClientOperationFun.
        MatchBeiJingAndLogo();
    }

    static float timer = 0;

    void MatchBeiJingAndLogo()
    {
        GameObject BeiJing = GameObject.Find("UI Root").transform.FindChild("BeiJing").gameObject;
        // Keeps drawing until a texture loads and its name is not BackTexture.
        do 
        {
            // The int overload of Random.Range excludes its maximum, so the name runs from
            // Luncher_Loading_1 to Luncher_Loading_4.
            string resName = "Luncher_Loading_" + UnityEngine.Random.Range(1, 5);
            BeiJing.GetComponent<UITexture>().mainTexture = Resources.Load(resName) as Texture;
        }
        while(BeiJing.GetComponent<UITexture>().mainTexture == null || BeiJing.GetComponent<UITexture>().mainTexture.name == "BackTexture");
        BeiJing.SetActive(true);
    }
    void Update()
    {
        timer += Time.unscaledDeltaTime;
        if(timer >= 3)
        {
            timer = 0;
            MatchBeiJingAndLogo();
        }
    }
    public void Start()
    {
        iphone4Dectect();
    }

    public void iphone4Dectect()
    {
        SdkOperationFun();
    }
    void MsgBoxConfirmButtonOnClick(GameObject obj)
    {
        Application.Quit();
    }
    public void SdkOperationFun()
    {
        InitAndroidSdk();
    }
    public void GameResUpdateOperationFun()
    {
        GameResUpdateMng lGameResUpdateMng = GameObject.Find("Launcher").AddComponent<GameResUpdateMng>();        
        lGameResUpdateMng.mHandleFinish = EnterClientOperationFun;
    }

    public void EnterClientOperationFun()
    {
        DontDestroyOnLoad(GameObject.Find("UI Root"));
        // Each asset's bytes are loaded as an assembly: the three support assemblies first, then
        // Client.bytes, whose MobileGameDemo.GameManager type is added to the GameManager object.
        Assembly.Load(GameResUpdateMng.OpenTextWithAssetBundle("Client/GameRes/Resources/protobuf-net.bytes").bytes);
        Assembly.Load(GameResUpdateMng.OpenTextWithAssetBundle("Client/GameRes/Resources/ProtobufSerializer.bytes").bytes);
        Assembly.Load(GameResUpdateMng.OpenTextWithAssetBundle("Client/GameRes/Resources/Msg.bytes").bytes);
        TextAsset cli_msg = GameResUpdateMng.OpenTextWithAssetBundle("Client/GameRes/Resources/Client.bytes");
        Assembly cli_assembly = Assembly.Load(cli_msg.bytes);
        Type game_manager_type = cli_assembly.GetType("MobileGameDemo.GameManager");
        GameObject.Find("GameManager").AddComponent(game_manager_type);
    }
    void InitAndroidSdk()
    {
        // In the Windows or macOS editor the SDK is not initialised.
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
        {
            callSdkApi("SdkInit");
        }
    }
    void CBCheckUpdateFinish(string result)
    {
		callSdkApi("AdjustTrackEvent", "2gyzso");
        Dictionary<string, string> jsonData = SplitStringToDic(result);
        // The indexer throws KeyNotFoundException if the result lacks any of these keys; only the
        // value "1" counts as true.
        bool isSuccess = jsonData["isSuccess"] == "1";
        bool needUpdate = jsonData["needUpdate"] == "1";
        bool isForce = jsonData["isForce"] == "1";
        
        // Resource update starts unless a forced update is needed; with isForce=1 and needUpdate=1
        // this method only logs.
        if (!isForce || !needUpdate)
        {
            GameResUpdateOperationFun();
        }
        
        Debug.Log("SDK检测更新完成," + (needUpdate == false ? "不需要更新进游戏!" : "需要更新!"));
    }
    public static void callSdkApi(string apiName, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            Debug.Log("callSdkApi " + apiName);
            jc.CallStatic(apiName, args);
        }
    }
    public static ReturnType callSdkApi<ReturnType>(string apiName, params object[] args)
    {
        ReturnType ret;
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            Debug.Log("callSdkApi<ReturnType> " + apiName);
            ret = jc.CallStatic<ReturnType>(apiName, args);
        }
        return ret;
    }
    public static Dictionary<string, string> SplitStringToDic(string result)
    {
        Dictionary<string, string> rt = new Dictionary<string, string>();
        if (result != string.Empty)
        {
            // Example: "a#=#equal#=#1#&#and#&#b#=#equal#=#0" gives {a:"1", b:"0"}; pieces without
            // exactly one separator are skipped, and a repeated key makes Add throw.
            string[] tempStr = result.Split(new string[]{"#&#and#&#"}, StringSplitOptions.None);
            foreach (string str in tempStr)
            {
                string[] data = str.Split(new string[] { "#=#equal#=#" }, StringSplitOptions.None);
                if (data.Length == 2)
                {
                    rt.Add(data[0], data[1]);
                }
            }
        }
        return rt;
    }
}
