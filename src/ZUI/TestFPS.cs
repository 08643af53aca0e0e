using UnityEngine;

public class TestFPS : MonoBehaviour
{

    public GUIStyle test;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnGUI()
    {
        // Instant FPS taken from the last frame's scaled deltaTime, with no averaging.
        GUI.Label(new Rect(100, Screen.height - 100, 200, 100), "FPS" + (1 / Time.deltaTime), test);
    }
}
