// Stand-in for the development start scene (see Scenes.cs): the two OnGUI start screens, each on its own object.
using UnityEngine;

static partial class Scenes
{
    static void DevScene()
    {
        Root("DevStart", typeof(DevStart));
        Root("DevStart2", typeof(DevStart2));
    }
}
