// Stand-in for the Facebook SDK for Unity (namespace Facebook.Unity), as used by facebookScript.
// Init marks the SDK initialised and calls back at once. ShareLink sends nothing anywhere: it logs one line and
// calls back with a result that says no post was made: Cancelled true, Error null, PostId null.
using System;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    sealed class ShareResult : IShareResult
    {
        public string Error { get { return null; } }
        public bool Cancelled { get { return true; } }
        public string PostId { get { return null; } }
    }

    public static class FB
    {
        public static bool IsInitialized { get; internal set; }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() { }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null,
            FacebookDelegate<IShareResult> callback = null)
        {
            Console.WriteLine("FB.ShareLink: " + contentURL);
            callback?.Invoke(new ShareResult());
        }
    }
}
