// Stand-in for the Unity engine: assertions (a failed one logs an assertion line).
namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition, string message = null)
        {
            if (!condition) Debug.LogError("Assertion failed. " + (message ?? "Value was False"));
        }
    }
}
