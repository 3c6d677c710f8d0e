// Stand-in for the game engine: the phone-VR (Cardboard) device and head tracking, set by the host.
namespace UnityEngine.XR
{
    public enum XRNode { LeftEye, RightEye, CenterEye, Head }

    public static class XRSettings
    {
        // The build starts with the cardboard device loaded and on; it stays loaded while the XR view is off.
        public static bool enabled = true;

        public static string loadedDeviceName { get { return "cardboard"; } }
    }

    public static class InputTracking
    {
        internal static Quaternion head = Quaternion.identity;

        public static Quaternion GetLocalRotation(XRNode node)
        {
            return node == XRNode.Head ? head : Quaternion.identity;
        }
    }
}
