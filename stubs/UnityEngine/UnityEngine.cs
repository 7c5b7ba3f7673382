// Stand-in for Unity, the Android SDK and NGUI's UITexture.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum RuntimePlatform { WindowsEditor, OSXEditor, Android }

public class Object
{
    public string name;
    /// <summary>
    /// Gives a new, empty object with the same name, unlike Unity, which clones the original with
    /// its components.
    /// </summary>
    public static Object Instantiate(Object original) => new GameObject(original.name);
    public static void DontDestroyOnLoad(Object target) { }
}

public class Component : Object
{
    public GameObject gameObject;
}

public class MonoBehaviour : Component { }

public class Transform : Component
{
    Dictionary<string, Transform> mChildren = new();
    /// <summary>
    /// A missing child is created on demand, unlike Unity, which returns null.
    /// </summary>
    public Transform FindChild(string name) => mChildren.TryGetValue(name, out Transform t) ? t : mChildren[name] = new GameObject(name) { mPrefab = true }.transform;
}

public class GameObject : Object
{
    static List<GameObject> sScene = new();
    static HashSet<Component> sStarted = new();
    List<Component> mComponents = new();
    internal bool mPrefab;
    public bool activeSelf;
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        sScene.Add(this);
    }

    public static GameObject Find(string name) => sScene.FindLast(g => g.name == name);
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        Component lComponent = (Component)Activator.CreateInstance(type);
        lComponent.gameObject = this;
        mComponents.Add(lComponent);
        Call(lComponent, "Awake");
        return lComponent;
    }

    /// <summary>
    /// On such created children a missing component is added instead of giving null as Unity does.
    /// </summary>
    public T GetComponent<T>() where T : Component => mComponents.OfType<T>().FirstOrDefault() ?? (mPrefab ? AddComponent<T>() : null);
    public void SetActive(bool value) => activeSelf = value;

    public void SendMessage(string methodName, object value) => mComponents.ToList().ForEach(c => Call(c, methodName, value));

    public static void Frame(float seconds)
    {
        Time.unscaledDeltaTime = seconds;
        sScene.SelectMany(g => g.mComponents).ToList().ForEach(c => Call(c, sStarted.Add(c) ? "Start" : "Update"));
    }

    static void Call(Component component, string methodName, params object[] args)
    {
        var lRoutine = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args) as System.Collections.IEnumerator;
        // Coroutines run to completion at once, unlike Unity, which resumes them over later
        // frames.
        while (lRoutine?.MoveNext() == true) { }
    }
}

public static class Time
{
    public static float unscaledDeltaTime;
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static RuntimePlatform platform = RuntimePlatform.Android;
    public static bool hasQuit;
    public static void Quit() => hasQuit = true;
}

public class Texture : Object { }

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

public class TextAsset : Object
{
    public byte[] bytes;
    public string text => System.Text.Encoding.UTF8.GetString(bytes);
}

public static class Resources
{
    public static Object Load(string path)
    {
        string lName = Path.GetFileName(path);
        string[] lFiles = Directory.GetFiles(AppContext.BaseDirectory + "Resources", path + ".*");
        // A missing asset gives a new GameObject, unlike Unity, which returns null.
        return lFiles.Length == 0 ? new GameObject(lName) : lFiles[0].EndsWith(".png") ? new Texture { name = lName } : new TextAsset { bytes = File.ReadAllBytes(lFiles[0]) };
    }
}

public class WWW : TextAsset
{
    public WWW(string url) => bytes = new System.Net.WebClient().DownloadData(url);
    public AssetBundle assetBundle => new AssetBundle { bytes = bytes };
    public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
}

public class AssetBundle : TextAsset
{
    public T LoadAsset<T>(string name) where T : Object => new TextAsset { bytes = new System.Net.Http.StreamContent(new System.IO.Compression.ZipArchive(new MemoryStream(bytes)).GetEntry(name).Open()).ReadAsByteArrayAsync().Result } as T;
}

public class AndroidJavaClass : IDisposable
{
    public AndroidJavaClass(string className) { }
    public void CallStatic(string methodName, params object[] args) => Debug.Log(methodName + "(" + string.Join(", ", args) + ")");

    public T CallStatic<T>(string methodName, params object[] args)
    {
        CallStatic(methodName, args);
        return default;
    }

    public void Dispose() { }
}
