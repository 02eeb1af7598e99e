/*
 * Unity calls OnGUI each GUI pass; it draws a description label, then a row holding a label and a
 * button that opens a web page.
 */
using UnityEngine;

public class SampleInfo : MonoBehaviour {

    void OnGUI() {
        GUILayout.Label("iTween can spin, shake, punch, move, handle audio, fade color and transparency \nand much more with each task needing only one line of code.");
        GUILayout.BeginHorizontal();
        GUILayout.Label("iTween works with C#, JavaScript and Boo. For full documentation and examples visit:");
        if(GUILayout.Button("http://itween.pixelplacement.com")) {
            Application.OpenURL("http://itween.pixelplacement.com");
        }
        // Closes the row opened by BeginHorizontal; GUILayout needs each Begin matched by an End.
        GUILayout.EndHorizontal();
    }

}
