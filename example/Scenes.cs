/*
 * Builds every scene and prefab in code and registers them with EngineHost. Register fills the
 * digit sprites first, then registers the prefabs, then maps each scene name to a builder.
 * Registering the prefabs fills s_arrProps and s_arrMonsters, which BuildGame later hands to
 * JF_GameCtrl. Each builder creates its roots through Root, so they start inactive. It then sets
 * the fields that the game's scripts read and switches the roots on with Activate as its last
 * step. The shared static arrays link the two halves, so scenes built before Register has run
 * would get null arrays.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using _galraNor;

/// <summary>
/// The host's part that Unity's editor data would play: builds each scene's objects and each prefab in
/// code, with the names, tags, layers and wiring that the game's code looks for. Each scene is built
/// inactive, wired, then activated, as a scene load does.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Ten digit sprites, num0 to num9, where the index is the digit. The same array reference goes
    /// to JF_ResultUICtrl.m_arrSpriteNum and to UISlcLevelCtrl.imgScores.
    /// </summary>
    static Sprite[] s_arrNum;

    /// <summary>Registers the scenes and the prefabs (Lobby_JF is also "Lobby", the only lobby; OutLow
    /// is the sister game's level scene).</summary>
    public static void Register()
    {
        // This must run before RegisterPrefabs, because RegisterResultCanvas assigns s_arrNum. On
        // a first Register in the other order, the canvas would hold null.
        s_arrNum = new Sprite[10];
        for (int i = 0; i < 10; i++) s_arrNum[i] = new Sprite("num" + i);
        // Fills s_arrProps and s_arrMonsters, which BuildGame reads when JF_Game is built.
        RegisterPrefabs();
        EngineHost.RegisterScene("Lobby_JF", BuildLobby);
        // Both lobby names map to the same builder, so loading either one gives an identical
        // scene.
        EngineHost.RegisterScene("Lobby", BuildLobby);
        EngineHost.RegisterScene("ScenesLoading", BuildLoading);
        EngineHost.RegisterScene("JF_Game", BuildGame);
        EngineHost.RegisterScene("OutLow", BuildOutLow);
    }

    #region building blocks
    /// <summary>
    /// Every scene root and prefab root starts inactive. This lets scripts added under it have
    /// their fields set before Activate turns it on.
    /// </summary>
    static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the new object's local transform, so the child starts at its
        // parent's origin.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Child(name, parent).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// The ids used in this file are 0–11 for the level buttons, 12 for the lobby's begin button,
    /// and 100–102 for the result canvas buttons.
    /// </summary>
    static uGUICrossNodeBase Button(string name, GameObject parent, eScriptsClass eClass, int id, Transform target)
    {
        uGUICrossNodeBase btn = Add<uGUICrossNodeBase>(name, parent);
        btn.m_eScriptsClass = eClass;
        btn.m_wID = id;
        btn.m_trsBtn = target;
        return btn;
    }

    // The head: OVRCameraRig with its camera (tagged MainCamera) and the audio listener.
    static GameObject CameraRig(Vector3 position)
    {
        // Program.Yaw looks up "OVRCameraRig/MainCamera" by this path. Camera.main, which
        // Program.Pointer uses, finds the camera by its MainCamera tag, so neither the names nor
        // the tag can change.
        GameObject rig = Root("OVRCameraRig");
        rig.transform.position = position;
        GameObject eye = Child("MainCamera", rig);
        eye.tag = "MainCamera";
        eye.AddComponent<Camera>();
        eye.AddComponent<AudioListener>();
        return rig;
    }

    static void Activate(params GameObject[] roots)
    {
        // The roots are switched on in the order they are passed, which is the camera rig first in
        // every builder.
        foreach (GameObject go in roots) go.SetActive(true);
    }
    #endregion

    #region scenes
    static void BuildLobby()
    {
        GameObject rig = CameraRig(Vector3.zero);
        GameObject canvas = Root("LobbyCanvas");
        canvas.transform.position = new Vector3(0, 0, 3);
        // The SelectLevel object is the panel, so every lobby widget below is its child.
        JF_SelectLevelUICtrl ctrl = Add<JF_SelectLevelUICtrl>("SelectLevel", canvas);
        GameObject panel = ctrl.gameObject;
        ctrl.m_spriteLock = new Sprite("lock");
        ctrl.m_spriteUnLock = new Sprite("unlock");

        LocalizationForImage title = Add<Image>("Title", panel).gameObject.AddComponent<LocalizationForImage>();
        title.m_spriteCh = new Sprite("title_zh");
        title.m_spriteEn = new Sprite("title_en");
        ctrl.m_obgTitle = title.gameObject;

        uGUICrossNodeBase begin = Button("BeginBtn", panel, eScriptsClass.eJF_SelectLevelUICtrl, 12, panel.transform);
        begin.gameObject.AddComponent<Image>();
        LocalizationForImageJD beginImage = begin.gameObject.AddComponent<LocalizationForImageJD>();
        beginImage.m_spriteCh = new Sprite("begin_zh");
        beginImage.m_spriteEn = new Sprite("begin_en");
        ctrl.m_objBeginBtn = begin.gameObject;

        ctrl.m_objLevelList = Child("LevelList", panel);
        ctrl.m_arrBg = new Image[12];
        ctrl.m_arrNumber = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            uGUICrossNodeBase level = Button("Level" + i, ctrl.m_objLevelList, eScriptsClass.eJF_SelectLevelUICtrl, i, panel.transform);
            // This lays the 12 levels out in 4 columns and 3 rows using integer division. For
            // example, i=5 gives x = 5%4 − 1.5 = −0.5 and y = 1 − 5/4 = 0; i=0 sits at (−1.5, 1)
            // and i=11 at (1.5, −1).
            level.transform.localPosition = new Vector3(i % 4 - 1.5f, 1 - i / 4, 0);
            level.gameObject.AddComponent<LobbyButton>().m_wIndex = i;
            ctrl.m_arrBg[i] = level.gameObject.AddComponent<Image>();
            // The label shows i+1, so Level0 reads "1" and Level11 reads "12".
            ctrl.m_arrNumber[i] = Label("Number", level.gameObject, (i + 1).ToString()).gameObject;
        }

        LocalizationForText notice = Add<Text>("ShowText", panel).gameObject.AddComponent<LocalizationForText>();
        notice.m_strCh = "未能验证您对本应用的使用权";
        notice.m_strEn = "Your entitlement to this app could not be verified";
        // The notice starts hidden. It is stored in m_objShowText so the controller can show it
        // later.
        notice.gameObject.SetActive(false);
        ctrl.m_objShowText = notice.gameObject;

        Activate(rig, canvas);
    }

    static void BuildLoading()
    {
        GameObject rig = CameraRig(Vector3.zero);
        GameObject loading = Root("LoadingManager");
        loading.AddComponent<LoadingManager>();
        Label("Text", loading, "Loading...");
        Activate(rig, loading);
    }

    static void BuildGame()
    {
        // The camera sits at (0,100,3) and the game canvas at (0,100,15), which puts the canvas 12
        // units ahead of it along z.
        GameObject rig = CameraRig(new Vector3(0, 100, 3));

        GameObject player = Root("Player");
        player.tag = "Player";
        player.layer = LayerMask.NameToLayer("Player");
        player.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1, 1.5f);
        MeshRenderer skin = player.AddComponent<MeshRenderer>();
        skin.sharedMaterial = new Material("PlayerSkin");
        JF_PlayerCtrl playerCtrl = player.AddComponent<JF_PlayerCtrl>();
        // Find searches the rig's children, so this returns the MainCamera child made in
        // CameraRig.
        playerCtrl.m_trsCamera = rig.transform.Find("MainCamera");
        playerCtrl.m_meshRender = skin;

        GameObject canvas = Root("GameCanvas");
        canvas.transform.position = new Vector3(0, 100, 15);
        JF_GameUICtrl gameUI = canvas.AddComponent<JF_GameUICtrl>();
        gameUI.m_imgBossHp = Add<Image>("BossHp", canvas);
        gameUI.m_objBossHp = gameUI.m_imgBossHp.gameObject;
        // The boss health bar starts hidden.
        gameUI.m_objBossHp.SetActive(false);
        Add<ShowFPS>("FPS", canvas).fpsText = Label("FPSText", canvas, "");

        GameObject radar = Root("Radar");
        JF_RadarCtrl radarCtrl = radar.AddComponent<JF_RadarCtrl>();
        Add<Image>("PlayerRotParent", Add<Image>("RadarBg", Child("RadarPanel", radar)).gameObject);

        GameObject game = Root("GameCtrl");
        JF_GameCtrl gameCtrl = game.AddComponent<JF_GameCtrl>();
        gameCtrl.m_trsPlayer = player.transform;
        gameCtrl.m_cPlayerCtrl = playerCtrl;
        gameCtrl.m_cGameUICtrl = gameUI;
        gameCtrl.m_cRadarCtrl = radarCtrl;
        // Index i of s_arrProps holds the prop for PlayerBulletCate i. s_arrMonsters runs from
        // monster0 to monster3.
        gameCtrl.m_objUFO = s_arrProps;
        gameCtrl.m_objMonsters = s_arrMonsters;

        Activate(rig, player, canvas, radar, game);
    }

    // The sister game's level scene: the level UI canvas with every child UISlcLevelCtrl finds by name,
    // its sounds, the player and a monster list holding a few monsters.
    static void BuildOutLow()
    {
        GameObject rig = CameraRig(Vector3.zero);
        GameObject root = Root("UISelectLevel");
        root.transform.position = new Vector3(0, 0, 3);
        UISlcLevelCtrl ui = root.AddComponent<UISlcLevelCtrl>();
        GameObject panel = Child("Panel", root);
        Add<Image>("Crack", Child("BrokenScreen", panel));
        GameObject account = Child("AccountScrn", panel);
        Label("Defaut", account, "LOSE");
        Label("Win", account, "WIN");
        GameObject endScore = Child("ScoreParent", account);
        GameObject score = Child("JiFens", Child("Integral", root));
        // This makes five digit Images named "0" to "4" under both ScoreParent and JiFens, spaced
        // 0.2 apart. For example, i=3 sits at x=0.6, at y=0 for the end score and y=1 for the
        // running score.
        for (int i = 0; i < 5; i++)
        {
            Add<Image>(i.ToString(), endScore).transform.localPosition = new Vector3(i * 0.2f, 0, 0);
            Add<Image>(i.ToString(), score).transform.localPosition = new Vector3(i * 0.2f, 1, 0);
        }
        Add<Image>("Star", panel);
        Label("NextLevelBtn", panel, "NEXT");
        Label("QuitGameBtn", panel, "QUIT");
        Label("AgainBtn", panel, "AGAIN");
        Add<Image>("ShowLevel", panel);
        ui.imgScores = s_arrNum;
        ui._audioClip = new AudioClip[3];
        string[] clips = { "sound_005", "sound_001", "win" };
        // Clip index 0 is sound_005, 1 is sound_001 and 2 is win.
        for (int i = 0; i < 3; i++) ui._audioClip[i] = Resources.Load<AudioClip>("Holo_Sound/" + clips[i]);
        ui.audioSource = root.AddComponent<AudioSource>();
        // The music plays on awake; the [SerializeField] field is wired as the inspector does.
        AudioSource music = Add<AudioSource>("Music", root);
        music.clip = Resources.Load<AudioClip>("Holo_Sound/BGM");
        music.loop = true;
        music.Play();
        // If the private field is renamed, GetField returns null and SetValue throws.
        typeof(UISlcLevelCtrl).GetField("m_audioBgMusic", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ui, music);

        GameObject player = Root("Player");
        ui.m_cPlayerCtrl = player.AddComponent<PlayerCtrl_OutLow>();
        // m_cPlayerCtrl is assigned on the line above, so its walking sound can be wired here.
        ui.m_cPlayerCtrl.m_audioWalk = player.AddComponent<AudioSource>();

        GameObject monsters = Root("Monsters");
        MonstersController list = monsters.AddComponent<MonstersController>();
        for (int i = 0; i < 3; i++)
        {
            GameObject monster = Child("Monster" + i, monsters);
            // The x positions come out as −4, 0 and 4, all at z=20.
            monster.transform.position = new Vector3(i * 4 - 4, 0, 20);
            list.m_listMonstersCtrl.Add(monster);
        }

        Activate(rig, root, player, monsters);
    }
    #endregion

    #region prefabs
    /// <summary>
    /// Both arrays stay null until RegisterPrefabs runs.
    /// </summary>
    static GameObject[] s_arrProps;
    static GameObject[] s_arrMonsters;

    /// <summary>
    /// Returns the root so that callers can store it in s_arrProps or s_arrMonsters.
    /// </summary>
    static GameObject Prefab(string path, GameObject root)
    {
        EngineHost.RegisterPrefab(path, root);
        return root;
    }

    static void RegisterPrefabs()
    {
        RegisterResultCanvas();

        GameObject dot = Root("RadarPoint");
        dot.AddComponent<Image>().sprite = new Sprite("radar_dot");
        Prefab("JF_Prefabs/RadarPoint", dot);

        GameObject hit = Root("HitEffect");
        hit.AddComponent<ParticleSystem>();
        Prefab("JF_Prefabs/HitEffect", hit);

        GameObject explosion = Root("Explosion");
        explosion.AddComponent<ParticleSystem>();
        explosion.AddComponent<ParticleScaler>();
        Prefab("JF_Prefabs/Explosion", explosion);

        // One prefab per enum name under JF_Prefabs/Bullets/. JF_BulletManager.GetBullet loads
        // this same path from the enum's ToString.
        foreach (string name in Enum.GetNames(typeof(EnemyBulletType))) Bullet(name);
        foreach (string name in Enum.GetNames(typeof(PlayerBulletCate))) Bullet(name);

        // This registers JF_Ornament/Mod_Mars0 to 3 and Mod_FutureCity0 to 3, and only index 0 of
        // each set gets the scatterer.
        for (int i = 0; i < 4; i++)
        {
            Terrain("Mod_Mars" + i, i == 0);
            Terrain("Mod_FutureCity" + i, i == 0);
        }

        s_arrProps = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject prop = Root("Prop_" + (PlayerBulletCate)i);
            // Each prop is a trigger that carries its PropMove bullet category.
            prop.AddComponent<BoxCollider>().isTrigger = true;
            prop.AddComponent<PropMove>().m_bBulletType = (PlayerBulletCate)i;
            s_arrProps[i] = Prefab("JF_Prefabs/Props/" + (PlayerBulletCate)i, prop);
        }

        // All four monsters share this one ParticleSystem from the Explosion prefab root as their
        // explosion.
        ParticleSystem boom = explosion.GetComponent<ParticleSystem>();
        s_arrMonsters = new GameObject[]
        {
            Monster(m_JF_MonsterType.monster0, EnemyBulletType.eBulletYellow, 2f, boom),
            Monster(m_JF_MonsterType.monster1, EnemyBulletType.eBulletWhite, 2f, boom),
            Monster(m_JF_MonsterType.monster2, EnemyBulletType.eBulletGreen, 2f, boom),
            Monster(m_JF_MonsterType.monster3, EnemyBulletType.eBulletBossYellow, 4f, boom),
        };
    }

    static void Bullet(string name)
    {
        GameObject bullet = Root("Bullet_" + name);
        bullet.AddComponent<JF_Bullet>();
        Prefab("JF_Prefabs/Bullets/" + name, bullet);
    }

    // Index 0 is the terrain, with the ornament scatterer under it; 1 to 3 are ornaments.
    static void Terrain(string name, bool isTerrain)
    {
        GameObject go = Root(name);
        if (isTerrain) Add<JF_OrementCreat>("OrementCreat", go);
        Prefab("JF_Ornament/" + name, go);
    }

    static GameObject Monster(m_JF_MonsterType type, EnemyBulletType bulletType, float size, ParticleSystem explosion)
    {
        // The enum name serves as both the object name and the end of the prefab path, for example
        // JF_Prefabs/Monsters/monster0.
        GameObject go = Root(type.ToString());
        go.layer = LayerMask.NameToLayer("Enemy");
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(size, 1, size);
        go.AddComponent<Animator>();
        Add<SkinnedMeshRenderer>("Body", go).sharedMaterial = new Material(type.ToString());
        Transform[] shots = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            shots[i] = Child("ShotPoint" + i, go).transform;
            // i=0 gives (−0.5,0,1), i=1 gives (0.5,0,1) and i=2 gives (0,0,1), all one unit ahead.
            shots[i].localPosition = new Vector3(i == 2 ? 0 : i - 0.5f, 0, 1);
        }
        JF_MonsterCtrl ctrl = go.AddComponent<JF_MonsterCtrl>();
        ctrl.BulletType = bulletType;
        ctrl.m_v3ShotPoints = shots;
        // Only shot points 0 and 1 get a ParticleSystem; point 2 has none.
        ctrl.m_shootsParticles = new ParticleSystem[] { shots[0].gameObject.AddComponent<ParticleSystem>(), shots[1].gameObject.AddComponent<ParticleSystem>() };
        ctrl.m_particleExplosion = new ParticleSystem[] { explosion };
        return Prefab("JF_Prefabs/Monsters/" + type, go);
    }

    static void RegisterResultCanvas()
    {
        GameObject root = Root("JF_ResultCanvas");
        JF_ResultUICtrl ctrl = root.AddComponent<JF_ResultUICtrl>();
        ctrl.m_objWin = Label("Win", root, "WIN").gameObject;
        ctrl.m_objFail = Label("Fail", root, "LOSE").gameObject;
        // This copies s_arrNum, so the digits must already exist by the time this runs.
        ctrl.m_arrSpriteNum = s_arrNum;
        GameObject score = Child("Score", root);
        ctrl.m_arrScore = new Image[6];
        for (int i = 0; i < 6; i++)
        {
            ctrl.m_arrScore[i] = Add<Image>("Score" + i, score);
            // All six score digits start showing num0.
            ctrl.m_arrScore[i].sprite = s_arrNum[0];
        }
        // Only NextBtn is kept in a field (m_objNext). Restart (100) and Back (101) are created
        // only as buttons.
        ctrl.m_objNext = Button("NextBtn", root, eScriptsClass.eJF_ResultUICtrl, 102, root.transform).gameObject;
        Button("RestartBtn", root, eScriptsClass.eJF_ResultUICtrl, 100, root.transform);
        Button("BackBtn", root, eScriptsClass.eJF_ResultUICtrl, 101, root.transform);
        Prefab("JF_Prefabs/JF_ResultCanvas", root);
    }
    #endregion
}
