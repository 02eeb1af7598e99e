// Stand-in for the loading scene and the game scene with the manager prefabs a stage reads (see
// Scenes.cs): blank placeholders carrying the game's scripts, the components and children the code
// looks up on them, the array sizes it indexes, and animation clips with the events it waits for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

static partial class Scenes
{
    const int MaxIndex = 38;        // weapon indices, weapon levels (full-up 31), character and mob types stay below

    static void LoadScene()
    {
        Root("Loading", typeof(LoadScript), typeof(EnterLoadPage));
    }

    static void GameScene()
    {
        SceneManagerFor(SceneManager.SCENE.GAME);
        InGameUI();
    }

    // The SceneManager of a scene of that type, with its tables and the manager prefabs it instantiates.
    static SceneManager SceneManagerFor(SceneManager.SCENE type)
    {
        SceneManager scene = Root("SceneManager").AddComponent<SceneManager>();
        scene.SceneType = type;
        Tables(scene);
        scene.PrefabEffectManager = EffectManagerPrefab();
        scene.PrefabWeaponManager = WeaponManagerPrefab();
        scene.PrefabSoundManager = SoundManagerPrefab();
        scene.PrefabItemManager = ItemManagerPrefab();
        scene.PrefabSkillManager = Prefab("SkillManager", typeof(SkillManager));
        scene.PrefabCharacterManager = CharacterManagerPrefab();
        scene.PrefabMissionManager = Prefab("MissionManager", typeof(MissionManager));
        // The attendance days: the login-event quests in day order.
        scene.PrefabMissionManager.GetComponent<MissionManager>().LoginEventID = new[] { 100041, 100042, 100043, 100044, 100045, 100046, 100047 };
        scene.PrefabGUIManager = GUIManagerPrefab();
        scene.PrefabMapManager = MapManagerPrefab();
        scene.PrefabSpawnManager = SpawnManagerPrefab();
        scene.PrefabCameraManager = CameraManagerPrefab();
        return scene;
    }

    // The tables the scene's SceneManager hands to the data classes.
    static void Tables(SceneManager scene)
    {
        scene.csvCharacter = Csv("Character");
        scene.csvMonster = Csv("Monster");
        scene.csvRoundStory = new[] { Csv("RoundStory1001") };
        scene.csvRoundInfinity = Csv("RoundInfinity");
        scene.csvShop = Csv("Shop");
        scene.csvTrigger = Csv("Trigger");
        scene.csvWeapon = Csv("Weapon");
        scene.csvArmor = Csv("Armor");
        scene.csvJewel = Csv("Jewel");
        scene.csvVehicle = Csv("Vehicle");
        scene.csvSkill = Csv("Skill");
    }

    static TextAsset Csv(string name)
    {
        return (TextAsset)Resources.Load("CSV/" + name, typeof(TextAsset));
    }

    // ---- prefab helpers ----

    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = Engine.CreatePrefab(name);
        foreach (Type t in components)
            go.AddComponent(t);
        return go;
    }

    static GameObject[] Many(int count, GameObject prefab)
    {
        return Enumerable.Repeat(prefab, count).ToArray();
    }

    static GameObject Tagged(GameObject go, string tag, int layer = 0)
    {
        go.tag = tag;
        go.layer = layer;
        return go;
    }

    static GameObject At(GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // A blank effect that ends itself after its life (-1: while its owner lives).
    static GameObject Effect(string name, float life = 1f)
    {
        GameObject go = Prefab(name, typeof(Eff_Life));
        go.GetComponent<Eff_Life>().timeLife = life;
        return go;
    }

    // A blank effect or bullet handed out again and again by a MemoryPool.
    static GameObject Pooled(string name, params Type[] more)
    {
        GameObject go = Prefab(name, typeof(ReuseObject), typeof(ParticleSystem));
        foreach (Type t in more)
            go.AddComponent(t);
        return go;
    }

    static GameObject Bullet(string name, string tag)
    {
        GameObject go = Tagged(Prefab(name, typeof(Rigidbody), typeof(SphereCollider), typeof(Bullet)), tag);
        go.GetComponent<SphereCollider>().radius = 0.2f;
        go.GetComponent<Bullet>().MobBulletLife = 3f;
        return go;
    }

    // An Animation holding a clip for each name; events: clip name -> (time, function).
    static Animation Clips(GameObject go, IEnumerable<string> names, Dictionary<string, string[]> events = null)
    {
        Animation animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
        foreach (string name in names.Distinct())
        {
            // Unity's AnimationClip has only a parameterless constructor and gets its length from
            // its curves. Here each clip is built from a name and a fixed length: 0.4 for names
            // starting with "shoot" or "attack", 1 for the rest. The events below are then spread
            // evenly over that length. For example, two functions on a 0.4 clip land at 0.4·1/3 ≈
            // 0.133 and 0.4·2/3 ≈ 0.267.
            AnimationClip clip = new AnimationClip(name, name.StartsWith("shoot") || name.StartsWith("attack") ? 0.4f : 1f);
            string[] functions;
            if (events != null && events.TryGetValue(name, out functions))
                for (int i = 0; i < functions.Length; i++)
                    clip.AddEvent(new AnimationEvent { time = clip.length * (i + 1) / (functions.Length + 1), functionName = functions[i] });
            animation.AddClip(clip, name);
        }
        return animation;
    }

    // The values of a table's "...ClipName" columns (those starting with prefix).
    static IEnumerable<string> ClipNames<T>(string table, string prefix = "") where T : new()
    {
        FieldInfo[] columns = typeof(T).GetFields().Where(f => f.Name.StartsWith(prefix) && f.Name.EndsWith("ClipName")).ToArray();
        return CSVTable.Read<T>(Csv(table).text).SelectMany(row => columns.Select(f => (string)f.GetValue(row)));
    }

    // ---- managers ----

    static GameObject EffectManagerPrefab()
    {
        GameObject go = Prefab("EffectManager", typeof(EffectManager));
        EffectManager effects = go.GetComponent<EffectManager>();
        foreach (FieldInfo f in typeof(EffectManager).GetFields().Where(f => f.Name.StartsWith("Eff_")))
        {
            if (f.FieldType == typeof(GameObject))
                f.SetValue(effects, Effect(f.Name));
            else
                f.SetValue(effects, Enumerable.Range(0, MaxIndex).Select(i => Effect(f.Name + i)).ToArray());
        }
        effects.Eff_Monster_Spawn = Pooled("Eff_Monster_Spawn");
        effects.Eff_MobShield = Pooled("Eff_MobShield");
        effects.Eff_FadeOff_Mob = Pooled("Eff_FadeOff_Mob");
        effects.Eff_EarthQuake = Pooled("Eff_EarthQuake");
        effects.Eff_Shadow = Many(4, Effect("Eff_Shadow", -1f));
        effects.Eff_MoneyShadow = Many(3, Effect("Eff_MoneyShadow", -1f));
        // Moa's blast comes from its clip's event.
        effects.Eff_Item_Moa = Effect("Eff_Item_Moa", 2f);
        effects.Eff_Item_Moa.AddComponent<MoaArmageddon>();
        Animation moa = Clips(effects.Eff_Item_Moa, new[] { "Take 001" }, new Dictionary<string, string[]> { { "Take 001", new[] { "OnAttack" } } });
        moa.clip = moa["Take 001"].clip;
        return go;
    }

    static GameObject WeaponManagerPrefab()
    {
        GameObject go = Prefab("WeaponManager", typeof(WeaponManager));
        WeaponManager weapons = go.GetComponent<WeaponManager>();
        weapons.WeaponArray = Enumerable.Range(0, MaxIndex).Select(i => Weapon("Weapon" + i)).ToArray();
        weapons.DefaultRifleBulletArray = Many(MaxIndex, Bullet("DefaultRifleBullet", "Bullet"));
        weapons.RifleBulletArray = Many(MaxIndex, Bullet("RifleBullet", "Bullet"));
        weapons.MachingunBulletArray = Many(MaxIndex, Bullet("MachingunBullet", "Bullet"));
        weapons.ShotgunBulletArray = Many(MaxIndex, Bullet("ShotgunBullet", "Bullet"));
        weapons.BazookaBulletArray = Many(MaxIndex, Bullet("BazookaBullet", "Bullet"));
        weapons.RocketBulletArray = Many(MaxIndex, Tagged(Prefab("RocketBullet", typeof(Rigidbody), typeof(MissileScript)), "Bullet"));
        weapons.SniperBulletArray = Many(MaxIndex, Bullet("SniperBullet", "Bullet"));
        weapons.FiregunBulletArray = Many(MaxIndex, Bullet("FiregunBullet", "Bullet"));
        weapons.ElectricBulletArray = Many(MaxIndex, Bullet("ElectricBullet", "Bullet"));
        weapons.GrenadeBulletArray = Many(MaxIndex, Tagged(Prefab("GrenadeBullet", typeof(Rigidbody), typeof(SphereCollider), typeof(BombScript)), "Bullet"));
        weapons.GrenadeBulletArray[0].GetComponent<BombScript>().eBombType = BombScript.BOMB_TYPE.GRENADE;
        weapons.MobBulletArray = Many(MaxIndex, Bullet("MobBullet", "MobBullet"));
        weapons.VehicleBulletArray = Many(3, Bullet("VehicleBullet", "Bullet"));
        weapons.FullupVehicleBulletArray = Many(3, Bullet("FullupVehicleBullet", "Bullet"));
        weapons.BulletByWeaponTable = Many(MaxIndex, Bullet("WeaponBullet", "Bullet"));
        weapons.GiroroSkillBullet = Bullet("GiroroSkillBullet", "SkillBullet");
        weapons.FuryModeBullet = Tagged(Pooled("FuryModeBullet", typeof(Rigidbody), typeof(SphereCollider), typeof(Bullet)), "Bullet");
        weapons.FuryModeBullet.GetComponent<Bullet>().Reuse = true;
        return go;
    }

    // A weapon with its muzzle ("Item_ef") where the bullets leave.
    static GameObject Weapon(string name)
    {
        GameObject go = Prefab(name, typeof(WeaponScript));
        At(Child(go, "Item_ef"), 0f, 0f, 0.5f);
        return go;
    }

    static GameObject SoundManagerPrefab()
    {
        GameObject go = Prefab("SoundManager", typeof(AudioSource), typeof(SoundManager));
        SoundManager sounds = go.GetComponent<SoundManager>();
        // A clip for every index the code plays; the sounds it places in the scene end by themselves.
        foreach (FieldInfo f in typeof(SoundManager).GetFields())
        {
            if (f.FieldType == typeof(AudioClip[]))
                f.SetValue(sounds, Enumerable.Range(0, MaxIndex).Select(i => new AudioClip()).ToArray());
            else if (f.FieldType == typeof(GameObject))
                f.SetValue(sounds, Prefab(f.Name, typeof(AudioSource), typeof(Eff_Life)));
        }
        // The one sound the manager keeps: InitSoundManager makes three of it for mob hits.
        sounds.goMobDamageSound = Prefab("goMobDamageSound", typeof(AudioSource));
        return go;
    }

    static GameObject ItemManagerPrefab()
    {
        GameObject go = Prefab("ItemManager", typeof(ItemManager));
        ItemManager items = go.GetComponent<ItemManager>();
        items.FieldItemList = Enumerable.Range(0, (int)ItemManager.FIELD_ITEM.MAX).Select(i => FieldItem(i)).ToArray();
        items.DropMoneyPref = Prefab("DropMoney", typeof(MoneyScript));
        items.DropMoney2Pref = Prefab("DropMoney2", typeof(MoneyScript));
        items.DropMoney3Pref = Prefab("DropMoney3", typeof(MoneyScript));
        items.BombPref = Prefab("Bomb", typeof(BombScript));
        items.BombPref.GetComponent<BombScript>().Reuse = true;
        items.prefDropshipBomber = Effect("DropshipBomber", 6f);
        items.prefDinamite = Prefab("Dinamite", typeof(BombScript));
        items.prefDinamiteRadius = Effect("DinamiteRadius", 3f);
        items.VehicleList = Enumerable.Range(0, 3).Select(i => Weapon("Vehicle" + i)).ToArray();
        foreach (GameObject vehicle in items.VehicleList)
            vehicle.AddComponent<VehicleScript>();
        // A costume is a character model of its own: five characters per costume, prefab CharType + 5 * costume,
        // up to the last character type and costume row of the tables.
        int armors = 5 * (CSVTable.Read<InvenItemData.sArmor>(Csv("Armor").text).Length - 1) + CSVTable.Read<CharacterData.sCharacter>(Csv("Character").text).Length;
        GameObject[] models = Enumerable.Range(0, 5).Select(Character).ToArray();
        items.Armor = Enumerable.Range(0, armors).Select(i => models[i % 5]).ToArray();
        items.HPDrinkValue = 30;
        FillBlanks(go);
        return go;
    }

    static GameObject FieldItem(int index)
    {
        GameObject go = Prefab("FieldItem" + index, typeof(Item));
        go.GetComponent<Item>().index = index;
        return go;
    }

    static GameObject CharacterManagerPrefab()
    {
        GameObject go = Prefab("CharacterManager", typeof(CharacterManager));
        CharacterManager characters = go.GetComponent<CharacterManager>();
        characters.AnimationClipList = new[] { "blowup", "escape", "piercing", "resurrect", "vehicle0", "vehicle1" }
            .Select(name => new AnimationClip(name, 1f)).ToArray();
        characters.Characters = Enumerable.Range(0, CSVTable.Read<CharacterData.sCharacter>(Csv("Character").text).Length).Select(Character).ToArray();
        return go;
    }

    static readonly Type[] Heroes = { typeof(Keroro), typeof(Giroro), typeof(Tamama), typeof(Kururu), typeof(Dororo) };

    const string Hand = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 {0} Clavicle/Bip01 {0} UpperArm/Bip01 {0} Forearm/Bip01 {0} Hand";

    // A character model: its KeronScript (the code adds Player or FriendScript), the bones the code
    // finds, and the clips of the character table; the skill clip fires the skill's events, the sword
    // clips land their blows.
    static GameObject Character(int type)
    {
        GameObject go = Tagged(Prefab("Character" + type, type < Heroes.Length ? Heroes[type] : typeof(Mercenary), typeof(SphereCollider)), "Player", 8);
        go.GetComponent<SphereCollider>().center = new Vector3(0f, 0.5f, 0f);
        if (type >= Heroes.Length)
            go.GetComponent<Mercenary>().CharType = (CharacterData.CHAR_TYPE)type;
        Bone(go, string.Format(Hand, "R") + "/Bip01 Prop1");
        Bone(go, string.Format(Hand, "L") + "/Bip01 Prop2");
        Bone(go, string.Format(Hand, "R") + "/RH_EF");
        Bone(go, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/TAMAMA_EF");
        Type keron = go.GetComponent<KeronScript>().GetType();
        string[] skill = new[] { "OnSkill3Gather", "OnSkill3Shooting", "OnSkill3Control", "OnSkill3Finish" }
            .Where(f => keron.GetMethod(f, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null).ToArray();
        Dictionary<string, string[]> events = new Dictionary<string, string[]> { { "skill", skill } };
        foreach (string melee in ClipNames<CharacterData.sCharacter>("Character", "_attackMelee"))
            events[melee] = new[] { "OnAttack" };
        Clips(go, ClipNames<CharacterData.sCharacter>("Character"), events);
        foreach (FieldInfo f in keron.GetFields().Where(f => f.Name.EndsWith("Bullet")))
            f.SetValue(go.GetComponent<KeronScript>(), Bullet(f.Name, "SkillBullet"));
        Kururu kururu = go.GetComponent<Kururu>();
        if (kururu != null)
        {
            kururu.Kururu_Skill_Satellite_Ani = Engine.CreatePrefab("Kururu_Skill_Satellite_Ani");
            Bone(kururu.Kururu_Skill_Satellite_Ani, "satellite_Bone01/satellite_EF01");
            Bone(kururu.Kururu_Skill_Satellite_Ani, "satellite_Bone01/satellite_Bone02/Control_Dummy");
        }
        FillBlanks(go);
        return go;
    }

    // The '/'-separated bone path under go, each bone one unit up so the hands shoot above the ground.
    static Transform Bone(GameObject go, string path)
    {
        Transform t = go.transform;
        foreach (string name in path.Split('/'))
        {
            Transform next = t.FindChild(name);
            t = next != null ? next : At(Child(t.gameObject, name), 0f, t == go.transform ? 1f : 0f, 0f).transform;
        }
        return t;
    }

    static GameObject GUIManagerPrefab()
    {
        GameObject go = Prefab("GUIManager", typeof(GUIManager), typeof(CameraShake));
        GameObject bar = Prefab("PlayerHPBar", typeof(ProgressBar));
        Child(bar, "Inner", typeof(GUITexture));
        Child(bar, "Outer", typeof(GUITexture));
        go.GetComponent<GUIManager>().PlayerHPBarPrefab = bar;
        return go;
    }

    static GameObject MapManagerPrefab()
    {
        GameObject go = Prefab("MapManager", typeof(MapManager));
        MapManager map = go.GetComponent<MapManager>();
        map.prefRoller = Roller("Roller", RollerScript.ROLLER_TYPE.LOG);
        map.prefDrum = Roller("Drum", RollerScript.ROLLER_TYPE.DRUM);
        map.prefMeteoroid = Prefab("Meteoroid", typeof(MeteoroidScript));
        FillBlanks(go);
        SingletonCShap<MapData>.Instance.Load();
        foreach (uint id in GameData<MapData>.Record<MapData.ResInfo>.Keys)
        {
            string path = GameData<MapData>.Record<MapData.ResInfo>.GetData(id).Path;
            if (Resources.Load(path) == null)
                Resources.Register(path, MapResource(path.Substring(path.LastIndexOf('/') + 1)));
        }
        return go;
    }

    static GameObject Roller(string name, RollerScript.ROLLER_TYPE type)
    {
        GameObject go = Prefab(name, typeof(RollerScript), typeof(SphereCollider), typeof(Rigidbody));
        go.GetComponent<RollerScript>().eType = type;
        Clips(go, new[] { "Take 001" });
        return go;
    }

    // A map: its start points (the player's first at the centre, which the tutorial's marks and the
    // rings are laid out around), the two rings of mob spawn points and the ground the code picks.
    static GameObject MapResource(string name)
    {
        GameObject go = Prefab(name, typeof(MapScript), typeof(AudioSource));
        GameObject start = Child(go, "StartPosition");
        for (int i = 0; i < 5; i++)
            At(Child(start, "Pos" + i), i, 0f, 0f);
        GameObject spawn = Child(go, "MobSpawnPos"), spawn2 = Child(go, "MobSpawnPos2");
        for (int i = 0; i < 9; i++)
        {
            float angle = i * MathF.PI * 2f / 9f;
            At(Child(spawn, "Pos" + i), 10f * MathF.Sin(angle), 0.01f, 10f * MathF.Cos(angle));
            At(Child(spawn2, "Pos" + i), 12f * MathF.Sin(angle), 0f, 12f * MathF.Cos(angle));
        }
        GameObject ground = At(Tagged(Child(go, "Ground", typeof(BoxCollider)), "HeightMap"), 0f, -0.5f, 0f);
        ground.GetComponent<BoxCollider>().size = new Vector3(60f, 1f, 60f);
        return go;
    }

    static GameObject SpawnManagerPrefab()
    {
        GameObject go = Prefab("SpawnManager", typeof(SpawnManager));
        SpawnManager spawn = go.GetComponent<SpawnManager>();
        spawn.MobSpawn = Prefab("MobSpawn", typeof(Spawn));
        MobData.sMob[] mobs = CSVTable.Read<MobData.sMob>(Csv("Monster").text);
        spawn.MobObjectArray = Enumerable.Range(0, mobs.Length).Select(i => Mob(i, mobs[i])).ToArray();
        FillBlanks(go);
        return go;
    }

    // A mob, or a boss at offsets 4 and 5 of the map's six; ranged ones and bosses shoot from their
    // "BulletManager". The attack clip lands the blow (or the shot), the boss's skill clip shoots.
    static GameObject Mob(int index, MobData.sMob data)
    {
        bool boss = index % 6 >= 4;
        GameObject go = Tagged(Prefab("Mob" + index, boss ? typeof(BossScript) : typeof(MobScript), typeof(SphereCollider)), "Mob", 8);
        go.GetComponent<SphereCollider>().center = new Vector3(0f, 0.5f, 0f);
        if (boss || data.AttackType != WeaponData.ATTACK_TYPE.MELEE)
            At(Weapon("BulletManager"), 0f, 0.5f, 0f).transform.parent = go.transform;
        Clips(go, ClipNames<MobData.sMob>("Monster"), new Dictionary<string, string[]>
        {
            { data._attackClipName, new[] { boss ? "OnBossAttack" : "OnAttack" } },
            { data._specialAttackClipName, boss ? new[] { "OnBossShooting" } : new string[0] },
        });
        FillBlanks(go);
        return go;
    }

    static GameObject CameraManagerPrefab()
    {
        GameObject go = Prefab("CameraManager", typeof(CameraManager));
        CameraManager cameras = go.GetComponent<CameraManager>();
        GameObject tps = Prefab("TPSCamera", typeof(TPSCamera));
        Tagged(Child(tps, "trCamera", typeof(Camera)), "MainCamera");
        Child(tps, "KururuCamera", typeof(Camera));
        FillBlanks(tps);
        cameras.TPSCamera = tps;
        // The camera path: the dropship flies in carrying the camera and the point it looks at.
        cameras.ScriptCamera = Prefab("ScriptCamera", typeof(ScriptCamera), typeof(Camera));
        GameObject dropship = Prefab("Dropship");
        Child(dropship, "Camera01");
        Child(dropship, "Camera01.Target");
        Clips(dropship, new[] { "Take 001" });
        cameras.ScriptCamera.GetComponent<ScriptCamera>().DropshipPrefab = dropship;
        cameras.DefenceCamera = Prefab("DefenceCamera", typeof(Camera));
        return go;
    }

    // ---- the in-game UI ----

    static void InGameUI()
    {
        GameObject root = Root("UI Root (2D)", typeof(UIRoot), typeof(InGameUIControl), typeof(HelpPopup), typeof(DamageManager));
        root.GetComponent<DamageManager>().ulDamage_text = new UILabel[0];
        InGameUIControl ui = root.GetComponent<InGameUIControl>();
        GameObject game = Child(root, "Panel_Game");
        ui.Panel_Game = game;
        foreach (string anchor in new[] { "Anchor_Moa", "Anchor_Fire", "Anchor_Roll", "Anchor_Skill", "Anchor_Weapon", "Anchor_Left", "Anchor_Right", "Anchor_Boss", "Anchor_Touch", "Anchor_Touch_R" })
            Set(ui, anchor, Child(game, anchor, typeof(UIAnchor)));
        HudState(HudButton(ui.Anchor_Skill, "Skill", 0), InGameButton.BUTTON_TYPE.SKILL3);
        HudState(HudButton(ui.Anchor_Weapon, "Weapon", 1), InGameButton.BUTTON_TYPE.CHANGE_WEAPON);
        HudState(HudButton(ui.Anchor_Moa, "Moa", 2), InGameButton.BUTTON_TYPE.MOA);
        HudState(HudButton(ui.Anchor_Roll, "Roll", 17), InGameButton.BUTTON_TYPE.ROLLING);
        HudState(HudButton(ui.Anchor_Fire, "Fire", (int)GUI_Btn_InGame.BTN_INDEX.FIRE), InGameButton.BUTTON_TYPE.FIRE);
        HudState(HudButton(ui.Anchor_Fire, "AutoFire", (int)GUI_Btn_InGame.BTN_INDEX.AUTO_FIRE), InGameButton.BUTTON_TYPE.AUTO_FIRE);
        HudState(HudButton(ui.Anchor_Left, "HPDrink", (int)GUI_Btn_InGame.BTN_INDEX.HPDRINK), InGameButton.BUTTON_TYPE.HPDRINK);
        HudButton(ui.Anchor_Left, "CallFriend", (int)GUI_Btn_InGame.BTN_INDEX.CALL_FRIEND);
        ui.CheatBtn = HudButton(game, "CheatBtn", (int)GUI_Btn_InGame.BTN_INDEX.CHEAT_WINDOW);
        string[] labels = { null, "Round", "Score", "Gold", "Time", "BossName", "Fury", "Mission" };
        for (int type = 1; type < labels.Length; type++)
            Child(game, labels[type], typeof(UILabel), typeof(GUI_Label_InGame)).GetComponent<GUI_Label_InGame>().LabelType = type;
        ui.Progress_Fury = Child(game, "Progress_Fury", typeof(UISlider));
        // The panels that show on demand start hidden.
        foreach (string panel in new[] { "Panel_Cheat", "Panel_Pause", "Panel_Info", "Panel_SkillActive", "Panel_BossGuage", "Panel_Dead", "Panel_Result_Story", "Panel_Finish", "Panel_Fail", "Panel_Reward_select" })
            Set(ui, panel, Inactive(Child(root, panel)));
        ui.Panel_Cheat.AddComponent<CheatPanel>();
        ui.trInnerSprite = Child(ui.Panel_BossGuage, "trInnerSprite").transform;
        ui.DeadCount = Child(ui.Panel_Dead, "DeadCount", typeof(UILabel));
        ui.ExpGuage = Child(ui.Panel_Result_Story, "ExpGuage", typeof(GUI_ProgressBarExp));

        HelpPopup help = root.GetComponent<HelpPopup>();
        help.HelpAnchor = Child(root, "HelpAnchor");
        help.HelpSprite = Child(help.HelpAnchor, "HelpSprite");

        GameObject pad = Root("GUI_TouchPad", typeof(GUI_TouchPad));
        pad.GetComponent<GUI_TouchPad>().InStick = Child(pad, "InStick", typeof(GUITexture)).transform;
        pad.GetComponent<GUI_TouchPad>().OutCircle = Child(pad, "OutCircle", typeof(GUITexture)).transform;
        FillBlanks(root);
        // A blank notice per ITEM_ACTIVE name, which GUIManager.ShowSprite shows for a moment.
        foreach (string notice in Enum.GetNames(typeof(GUI_InGame_ItemActive.ITEM_ACTIVE)))
            Inactive(Child(ui.Panel_ItemActive, notice, typeof(UITexture))).GetComponent<UITexture>().material = new Material(null) { mainTexture = new Texture { name = notice } };
        GameEndPanels(ui);
    }

    // The InGameButton that drives a HUD button from the game state: its icon (a blank that FillBlanks
    // gives it, as the pressed and normal looks) and the count or cooldown on its label.
    static void HudState(GameObject button, InGameButton.BUTTON_TYPE type)
    {
        InGameButton state = button.AddComponent<InGameButton>();
        state.ButtonType = type;
        state.trLabel = Child(button, "Label", typeof(UILabel)).transform;
    }

    static GameObject HudButton(GameObject parent, string name, int type)
    {
        GameObject go = Child(parent, name, typeof(BoxCollider), typeof(GUI_Btn_InGame));
        go.GetComponent<GUI_Btn_InGame>().ButtonType = type;
        return go;
    }
}
