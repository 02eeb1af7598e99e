// Stand-in for the tutorial scene (see Scenes.cs): the SceneManager of a TUTORIAL scene with the in-game UI,
// and the TutorialScene with its message panel, its buttons and a highlight on each control it points at.
using UnityEngine;
using Object = UnityEngine.Object;

static partial class Scenes
{
    static void TutorialScene()
    {
        SceneManagerFor(SceneManager.SCENE.TUTORIAL);
        InGameUI();
        GameObject root = GameObject.Find("UI Root (2D)");
        // Nothing in the tutorial closes the game's help popup, which pauses play: the tutorial has none.
        Object.DestroyImmediate(root.GetComponent<HelpPopup>().HelpAnchor);
        Object.DestroyImmediate(root.GetComponent<HelpPopup>());
        GameObject panel = Child(root, "Anchor_Tutorial", typeof(TutorialScene));
        TutorialScene tutorial = panel.GetComponent<TutorialScene>();
        tutorial.Anchor_Tutorial = panel;
        tutorial.LabelTitle = Child(panel, "LabelTitle", typeof(UILabel)).GetComponent<UILabel>();
        tutorial.LabelText = Child(panel, "LabelText", typeof(UILabel)).GetComponent<UILabel>();
        tutorial.BtnNext = Button(Child(panel, "BtnNext"), panel, "OnClickPopup");
        // Exit pauses (the pause panel's Home, made with the in-game UI, leads to the lobby); at the end Lobby goes to the lobby's story maps.
        tutorial.BtnExit = Button(Child(panel, "BtnExit"), root, "TogglePausePanel");
        tutorial.BtnLobbyHome = HudButton(panel, "BtnLobbyHome", (int)GUI_Btn_InGame.BTN_INDEX.SELECT_STORY);
        InGameUIControl ui = root.GetComponent<InGameUIControl>();
        tutorial.Eff_Tutorial_MoveTarget = Prefab("Eff_Tutorial_MoveTarget");

        // The controls by UITYPE (slot 0 unused): the touch pad, then the HUD buttons.
        GameObject[] targets =
        {
            null, GameObject.Find("GUI_TouchPad"), ui.Anchor_Fire.transform.FindChild("Fire").gameObject,
            ui.Anchor_Weapon.transform.GetChild(0).gameObject, ui.Anchor_Roll.transform.GetChild(0).gameObject,
            ui.Anchor_Moa.transform.GetChild(0).gameObject, ui.Anchor_Skill.transform.GetChild(0).gameObject,
        };
        for (int i = 1; i < targets.Length; i++)
        {
            GUI_SelectEffect select = targets[i].AddComponent<GUI_SelectEffect>();
            select.Type = (TutorialScene.UITYPE)i;
            // A HUD button shows its guide while pointed at; the touch pad tints itself.
            if (i > 1)
                select.GuideObject = Inactive(Child(targets[i], "Guide"));
        }
        tutorial.TargetUIList = targets;
        FillBlanks(panel);
    }
}
