// Stand-in for the character test scene (see Scenes.cs): the SceneManager of a CHARACTER scene with the
// CharacterScene prefab it instantiates and a character model tagged "Player" standing in the scene; and the
// lobby title and character-select scenes GUI_Btn_ChangeScene loads, as far as scripts of theirs exist.
using UnityEngine;

static partial class Scenes
{
    static void CharacterScene()
    {
        SceneManager scene = SceneManagerFor(SceneManager.SCENE.CHARACTER);
        scene.PrefabCharacterScene = Prefab("CharacterScene", typeof(CharacterScene));
        Object.Instantiate(Character(0));
    }

    // No script of the game belongs to the title scene.
    static void Lobby_GameTitleScene()
    {
    }

    static void Lobby_CharacterSelect()
    {
        Root("Lobby_CharSelect", typeof(Lobby_CharSelect));
    }
}
