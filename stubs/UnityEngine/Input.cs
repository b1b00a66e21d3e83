// Stand-in for Unity's Input and KeyCode: fed by the player through Engine.MousePosition and Engine.KeyDown.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition => Engine.MousePosition;
        public static bool multiTouchEnabled { get; set; } = true;

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysNow.Contains(key);
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }
}
