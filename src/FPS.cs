/*
 * Shows an on-screen frame timer: each Update blends the unscaled frame time into a running
 * average, and OnGUI draws that average as milliseconds and frames per second.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
    /*
     * For profiling
     */
    
    float deltaTime=0f;

    void Update()
    {
        // Keeps 10% of each sample, e.g. an average of 0.020 and a sample of 0.030 give 0.021.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(50, 20, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
