// Stand-in for the GameDataEditor editor plug-in's namespace, which src/ItemManager.cs names in a using line only.
// A namespace reaches another assembly only through a type in it, hence the empty internal class.
namespace GameDataEditor
{
    internal static class Placeholder
    {
    }
}
