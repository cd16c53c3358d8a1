// Stand-in for the Oculus platform SDK's entitlement check and OVRManager's system menus. The
// entitlement check is a licence check: this stand-in always refuses it, and nothing makes it pass.
using UnityEngine;

namespace Oculus.Platform
{
    public static class Core
    {
        public static void AsyncInitialize(string appId) { }
    }

    public static class Entitlements
    {
        public static Request IsUserEntitledToApplication() { return new Request(); }
    }

    public class Request
    {
        public Request OnComplete(Message.Callback callback)
        {
            callback(new Message());
            return this;
        }
    }

    public class Message
    {
        public delegate void Callback(Message message);
        // Refused, always.
        public bool IsError { get { return true; } }
    }
}

// The headset's system menus: there is no headset here, so each prints one line.
public static class OVRManager
{
    public static void PlatformUIGlobalMenu() { Debug.Log("OVRManager: platform global menu opened"); }
    public static void PlatformUIConfirmQuit() { Debug.Log("OVRManager: platform confirm-quit dialog opened"); }
}
