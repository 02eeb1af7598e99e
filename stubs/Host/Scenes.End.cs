// Stand-in for the lobby and game scenes (see Scenes.Lobby.cs, Scenes.Game.cs), the parts that start and
// end a stage: the friend-mercenary popup's start button and its effect, and the in-game dead, change,
// finish, reward and result panels with their buttons. Blank placeholders, no art, no layout.
using UnityEngine;

static partial class Scenes
{
    static void LobbyStageStart(Lobby_Home home)
    {
        // The story popup: a group unit passes its group to the level buttons, which lock the maps not yet open.
        MapList maps = home.PopupPanelList[(int)Lobby_Home.POPUP.GAMEMODE_STORY].GetComponentInChildren<MapList>();
        maps.objectUnit.GetComponent<MapGroupID>().uiType = MapGroupID.UIType.MapUnit;
        foreach (LevelOfDifficulty level in maps.levelBtns.GetComponentsInChildren<LevelOfDifficulty>())
            level.gameObject.AddComponent<UIImageButton>().target = Child(level.gameObject, "Sprite", typeof(UISprite)).GetComponent<UISprite>();

        // The friend-mercenary popup starts the map once its effect has played (and ended itself).
        GameObject popup = home.PopupPanelList[(int)Lobby_Home.POPUP.FRIEND_MERCENARY];
        FinishEffectEvent start = popup.AddComponent<FinishEffectEvent>();
        start.effect = Inactive(Child(popup, "effect", typeof(ParticleSystem), typeof(Eff_Life))).GetComponent<ParticleSystem>();
        Button(Child(popup, "BtnStart"), popup, "OnClickGameStart");
    }
}
