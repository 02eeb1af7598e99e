// Stand-in for the development start scene (see Scenes.cs): the two OnGUI start screens, each on its own object,
// and the debug console the developer reads the log on.
using UnityEngine;

static partial class Scenes
{
    static void DevScene()
    {
        Root("DevStart", typeof(DevStart));
        Root("DevStart2", typeof(DevStart2));

        // The console panel: the log list with its label and the button that mails the log.
        if (Resources.Load("Prefabs/_Debug/DebugConsole") == null)
        {
            GameObject panel = Prefab("DebugConsole", typeof(UITextList));
            Child(panel, "Log", typeof(UILabel));
            Button(Child(panel, "SendLog"), null, "SendLog");
            Resources.Register("Prefabs/_Debug/DebugConsole", panel);
        }
        SingletonEx<DebugConsole>.Instance.enable = true;
    }
}
