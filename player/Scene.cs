// The game's scene and prefabs, built in code as Unity would load them from the scene and asset files.
// Only what the scripts look up, wire or need; the art and sounds are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using WeaponType = GameManager.WeaponType;

public static class Scene
{
    /// <summary>
    /// Limbs go on layer 9 and weapon bodies on layer 8; each limb's detector gets the mask 1
    /// &lt;&lt; 8 = 256, the weapon layer's bit alone, and that mask is derived from WeaponLayer,
    /// so changing the constant moves both sides together.
    /// </summary>
    private const int WeaponLayer = 8, RagdollLayer = 9;

    // Free weapons cost nothing and are always unlocked
    private static readonly Dictionary<WeaponType, int> WeaponCosts = new Dictionary<WeaponType, int>
    {
        { WeaponType.Pickaxe, 0 }, { WeaponType.Sledgehammer, 0 }, { WeaponType.Airplane, 0 }, { WeaponType.Ball, 0 },
        { WeaponType.Anvil, 0 }, { WeaponType.Sawblade, 100 }, { WeaponType.Bomb, 200 }, { WeaponType.Pistol, 300 },
        { WeaponType.Shotgun, 500 }, { WeaponType.AssaultRifle, 700 }, { WeaponType.Machinegun, 1000 },
        { WeaponType.RocketLauncher, 1500 }, { WeaponType.Sword, 400 }, { WeaponType.Piston, 600 }, { WeaponType.Chainsaw, 800 }
    };

    /// <summary>
    /// Build indexes this table by level position 0 to 2, so it needs at least three entries; the
    /// first level, the one unlocked from the start, costs 0.
    /// </summary>
    private static readonly int[] LevelCosts = { 0, 1000, 2000 };

    #region Scene

    /// <summary>
    /// PlayerLoop.Start takes this as the scene builder and runs it again on every reload. Load
    /// wakes the roots that appear while it runs only after it returns, so all the wiring below is
    /// done before any Awake or OnEnable.
    /// </summary>
    public static void Build()
    {
        // The camera sits at z = -10 while every other object sits at z = 0; the stub's
        // Camera.main returns the first Camera it finds, which is this one.
        New("Main Camera", null, 0, 0, -10).AddComponent<Camera>();

        var game = New("GameManager").AddComponent<GameManager>();
        // Assets' static fields are built only once per run, so a reload calls Build again but
        // hands out the same prefab objects; weaponPrefabs gets one entry per WeaponType.
        game.weaponPrefabs = Assets.Weapons.Select(w => new GameManager.Weapon { type = w.Key, prefab = w.Value }).ToList();
        // Both start prefabs are index 0, the same background and ragdoll that level 0 gets below,
        // and that is the only level unlocked at start.
        game.startBackgroundPrefab = Assets.Backgrounds[0];
        game.startRagdollPrefab = Assets.Ragdolls[0];

        New("SettingsManager").AddComponent<SettingsManager>();
        New("CurrencyManager").AddComponent<CurrencyManager>();
        // Each dictionary entry becomes one cost entry; the table lists fifteen types, and a type
        // left out of it would get no entry at all.
        New("WeaponManager").AddComponent<WeaponManager>().weaponCosts =
            WeaponCosts.Select(c => new WeaponManager.WeaponCost { type = c.Key, cost = c.Value }).ToList();
        // The three levels are built by index. For i = 1 the level gets id (LevelId)1,
        // Level2Background, Level2Ragdoll, cost 1000, the preview sprite Level2RagdollPreview and
        // unlocked false; only i = 0 starts unlocked.
        New("LevelManager").AddComponent<LevelManager>().levels = Enumerable.Range(0, 3).Select(i => new LevelManager.Level
        {
            id = (LevelManager.LevelId)i,
            levelPrefab = Assets.Backgrounds[i],
            levelRagdoll = Assets.Ragdolls[i],
            cost = LevelCosts[i],
            ragdollImagePreview = Blank($"Level{i + 1}RagdollPreview"),
            unlocked = i == 0
        }).ToArray();
        New("TimeManager").AddComponent<TimeManager>();
        New("CameraManager").AddComponent<CameraManager>();
        New("ParticleManager").AddComponent<ParticleManager>();

        var audio = New("AudioManager");
        audio.AddComponent<AudioSource>();
        var audioManager = audio.AddComponent<AudioManager>();
        // These are four hit clips, Hit1 to Hit4. The stub AudioSource prints a clip's name
        // whenever it plays, so these names are what the console shows.
        audioManager.hitSounds = Enumerable.Range(1, 4).Select(i => new AudioClip($"Hit{i}")).ToArray();
        audioManager.limbRemovedSound = new AudioClip("LimbRemoved");
        audioManager.explosion = new AudioClip("Explosion");
        audioManager.pistol = new AudioClip("Pistol");
        audioManager.assaultRifle = new AudioClip("AssaultRifle");
        audioManager.shotgun = new AudioClip("Shotgun");
        audioManager.machinegun = new AudioClip("Machinegun");
        audioManager.chainsaw = new AudioClip("Chainsaw");

        var music = New("Music");
        var musicSource = music.AddComponent<AudioSource>();
        musicSource.clip = new AudioClip("Music");
        musicSource.loop = true;
        music.AddComponent<MusicManager>();
        music.AddComponent<DontDestroyOnLoad>();

        // Each particle root gets its ParticleSystem before the emitter script, which requires one
        // and fetches it in Awake; Awake runs only after Build returns, so both components exist
        // by then.
        Particles<DamageParticleSystem>("DamageParticles");
        Particles<DiamondParticleSystem>("DiamondParticles");
        Particles<LimbDeathParticleSystem>("LimbDeathParticles");

        // The canvas takes the GameManager so that its buttons can name it as a call target.
        BuildCanvas(game);
    }

    /// <summary>
    /// All UI wiring here uses persistent calls that name their method with a string, so the
    /// compiler does not check these names against the scripts.
    /// </summary>
    private static void BuildCanvas(GameManager game)
    {
        var canvas = New("Canvas");
        var canvasController = canvas.AddComponent<CanvasController>();
        canvas.AddComponent<CanvasAdaptations>();

        var header = New("Header", canvas);
        var headerPanel = header.AddComponent<HeaderPanelController>();
        headerPanel.normalImage = Blank("TabNormal");
        headerPanel.highlightImage = Blank("TabHighlighted");
        // This button runs its calls in the order given: first highlight the weapons tab, then
        // close settings. Its sprite starts highlighted, while SettingsButton starts normal.
        Button(New("WeaponsButton", header), (headerPanel, "SetWeaponsHighlighted"), (canvasController, "CloseSettingsMenu"))
            .image.sprite = headerPanel.highlightImage;
        Button(New("SettingsButton", header), (headerPanel, "SetSettingsHighlighted"), (canvasController, "OpenSettingsMenu"))
            .image.sprite = headerPanel.normalImage;

        var currency = New("CurrencyView", canvas);
        currency.AddComponent<TextMeshProUGUI>();
        currency.AddComponent<CurrencyView>();

        // The slide-out menu
        var menu = New("Menu", canvas);
        // The player's show command prints the names of this Animator's true bools on the Menu
        // line.
        menu.AddComponent<Animator>();
        var openMenu = New("OpenMenuButton", menu);
        // The OpenMenuButton script is added on the same object and becomes the target of that
        // object's own Button.
        Button(openMenu, (openMenu.AddComponent<OpenMenuButton>(), "ClickButton"));
        var content = New("ContentPanel", menu);
        var contentPanel = content.AddComponent<ContentPanelController>();
        Button(New("WeaponsTab", content), (contentPanel, "SetToWeaponContent"));
        Button(New("LevelsTab", content), (contentPanel, "SetToLevelContent"));
        // Two objects are named Content, one under WeaponScrollView and one under LevelScrollView.
        // A tap path has to go through the scroll view, as in
        // Canvas/Menu/ContentPanel/WeaponScrollView/Content.
        var weaponMenu = New("Content", New("WeaponScrollView", content)).AddComponent<WeaponContentMenu>();
        weaponMenu.WeaponButtonPrefab = Assets.WeaponButton;
        // There is one WeaponButton entry per weapon type, in the order of Assets.Weapons, each
        // with a blank sprite named after its type.
        weaponMenu.WeaponButtons = Assets.Weapons.Keys
            .Select(type => new WeaponContentMenu.WeaponButton { type = type, image = Blank(type.ToString()) }).ToList();
        New("Content", New("LevelScrollView", content)).AddComponent<LevelContentMenu>().LevelButtonPrefab = Assets.LevelButton;

        // While DisabledPanel is active, a tap here hits the panel as the topmost graphic. The
        // panel has no Button, so the walk up from it reaches this object's Button, which calls
        // ShowRewardedVideo.
        var rewardedVideo = New("RewardedVideoButton", canvas);
        Button(rewardedVideo, (game, "ShowRewardedVideo"));
        rewardedVideo.AddComponent<RewardedVideoButton>();
        New("DisabledPanel", rewardedVideo).AddComponent<Image>();
        // Two objects are named ResetButton, one directly under Canvas and one under
        // RagdollKilledPanel, and both call ResetLevel. Find searches only the current level's
        // children, so Canvas/ResetButton gets the first one.
        Button(New("ResetButton", canvas), (game, "ResetLevel"));
        var moreGames = New("MoreGamesButton", canvas);
        Button(moreGames, (moreGames.AddComponent<MoreGamesButton>(), "OpenMoreGames"));
        var iapButton = New("IAPButton", canvas);
        iapButton.AddComponent<OpenIAPButton>();
        Button(iapButton, (canvasController, "OpenIapMenu"));

        var settingsMenu = New("SettingsMenu", canvas);
        settingsMenu.AddComponent<Image>();
        var settingsContent = New("SettingsContent", settingsMenu);
        var settings = settingsContent.AddComponent<SettingContentController>();
        // Each pair maps an object name to the SettingContentController method its toggle calls.
        // The player's tap flips isOn first and then invokes onValueChanged.
        foreach (var (toggle, handler) in new[]
                 {
                     ("CameraShakeToggle", "CamShakeToggle"), ("MusicToggle", "MusicToggle"), ("SoundToggle", "SoundToggle"),
                     ("SlowmoToggle", "SlowmoToggle"), ("BloodToggle", "BloodToggle")
                 })
        {
            var go = New(toggle, settingsContent);
            go.AddComponent<Image>();
            go.AddComponent<Toggle>().onValueChanged.AddPersistentCall(settings, handler);
        }
        // This close button runs its calls in the reverse order of WeaponsButton: it closes the
        // settings menu first, then highlights the weapons tab.
        Button(New("CloseButton", settingsMenu), (canvasController, "CloseSettingsMenu"), (headerPanel, "SetWeaponsHighlighted"));

        var iapMenu = New("IAPMenu", canvas);
        iapMenu.AddComponent<Image>();
        // This CloseButton has the same name as the one in SettingsMenu; tap paths tell the two
        // apart by their parent.
        Button(New("CloseButton", iapMenu), (canvasController, "CloseIapMenu"));

        var ragdollKilled = New("RagdollKilledPanel", canvas);
        ragdollKilled.AddComponent<Image>();
        Button(New("ResetButton", ragdollKilled), (game, "ResetLevel"));
    }

    #endregion

    #region Helpers

    /// <summary>
    /// The object is parented with worldPositionStays false before its position is set, so x, y and
    /// z are local to the parent. For a root they are world coordinates, such as the camera's (0,
    /// 0, -10).
    /// </summary>
    private static GameObject New(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // A button with its image, calling the scene's persistent calls
    private static Button Button(GameObject go, params (Object target, string method)[] calls)
    {
        // The Image makes the object a graphic that the player's tap can hit. The calls are added
        // to onClick in the order passed, which is the order they run in.
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        foreach (var (target, method) in calls) button.onClick.AddPersistentCall(target, method);
        return button;
    }

    private static void Particles<T>(string name) where T : Component
    {
        var go = New(name);
        go.AddComponent<ParticleSystem>();
        go.AddComponent<T>();
    }

    // Blank placeholder art: a white texture
    private static Sprite Blank(string name, int size = 4)
    {
        // The texture is size by size pixels, 16 of them at the default of 4, all white. The
        // sprite spans the whole texture at 100 pixels per unit, so a 4-pixel sprite is 0.04 units
        // across and a 16-pixel limb sprite is 0.16.
        var texture = new Texture2D(size, size);
        texture.SetPixels(Enumerable.Repeat(Color.white, size * size).ToArray());
        var sprite = Sprite.Create(texture, new Rect(0, 0, size, size), Vector2.one / 2f, 100);
        sprite.name = name;
        return sprite;
    }

    #endregion

    #region Prefabs

    /// The assets: built once, never alive, only instantiated
    private static class Assets
    {
        /// <summary>
        /// Static fields initialize in the order they are written. Weapons reads Bullet through
        /// Gun, so Bullet has to stay declared above Weapons, or the guns would get a null
        /// bulletPrefab.
        /// </summary>
        public static readonly GameObject WeaponButton = BuildWeaponButton();
        public static readonly GameObject LevelButton = BuildLevelButton();
        public static readonly GameObject Bullet = BuildBullet();
        /// <summary>
        /// Every WeaponType value gets a prefab, keyed by that value. Values without their own case
        /// in BuildWeapon go to the default branch, which builds a falling body.
        /// </summary>
        public static readonly Dictionary<WeaponType, GameObject> Weapons = Enum.GetValues<WeaponType>().ToDictionary(t => t, BuildWeapon);
        /// <summary>
        /// The builders get level numbers 1 to 3, while LevelManager and the start prefabs index
        /// these arrays from 0.
        /// </summary>
        public static readonly GameObject[] Backgrounds = Enumerable.Range(1, 3).Select(BuildBackground).ToArray();
        public static readonly GameObject[] Ragdolls = Enumerable.Range(1, 3).Select(BuildRagdoll).ToArray();

        private static GameObject BuildWeaponButton()
        {
            var root = New("WeaponButton");
            // global:: is needed because Assets has a field named WeaponButton, which would
            // otherwise hide the type of the same name.
            var weaponButton = root.AddComponent<global::WeaponButton>();
            Button(root, (weaponButton, "ClickButton"));
            New("WeaponImage", root).AddComponent<Image>();
            // For a tap on the root, the drawn order is root, WeaponImage, WeaponLocked, Text.
            // With WeaponLocked active, Text is the topmost graphic and the walk up reaches
            // WeaponLocked's Button. With WeaponDisabled active, its Image is topmost instead, and
            // the root's Button answers.
            var locked = New("WeaponLocked", root);
            Button(locked, (locked.AddComponent<WeaponImageLocked>(), "ButtonClicked"));
            New("Text", locked).AddComponent<TextMeshProUGUI>();
            var disabled = New("WeaponDisabled", root);
            disabled.AddComponent<Image>();
            // WeaponDisabled starts inactive, and Copy carries the active flag, so every clone of
            // the button starts with it inactive too.
            disabled.SetActive(false);
            // Prefab takes the root out of the scene's roots, so the prefab itself is never woken
            // or updated, only instantiated.
            return PlayerLoop.Prefab(root);
        }

        private static GameObject BuildLevelButton()
        {
            var root = New("LevelButton");
            var levelButton = root.AddComponent<global::LevelButton>();
            Button(root, (levelButton, "ClickButton"));
            New("LevelImage", root).AddComponent<Image>();
            New("RagdollImage", root).AddComponent<Image>();
            var locked = New("LevelLocked", root);
            // Both the root's Button and LevelLocked's Button target the same LevelButton script,
            // through ClickButton and ClickUnlock.
            Button(locked, (levelButton, "ClickUnlock"));
            New("Text", locked).AddComponent<TextMeshProUGUI>();
            return PlayerLoop.Prefab(root);
        }

        private static GameObject BuildBullet()
        {
            // Bullets are weapon-layer bodies too, with mass 1 and a collider radius of 0.1.
            var bullet = Body(New("Bullet"), 1);
            bullet.GetComponent<Collider2D>().radius = .1f;
            return PlayerLoop.Prefab(bullet);
        }

        // Each weapon with the mechanic its name implies, placed so that it reaches the ragdoll
        private static GameObject BuildWeapon(WeaponType type)
        {
            // Drop weapons start at (0, 6), above limbs placed at heights 0 to 2. The guns and the
            // launcher sit on the left at (-6, 1), the airplane on the right at (6, 1), and the
            // piston at (-3, 1).
            var name = type.ToString();
            switch (type)
            {
                case WeaponType.Pickaxe:
                case WeaponType.Sledgehammer:
                    // The pickaxe has mass 10 and the sledgehammer 20.
                    var hammer = Body(New(name, null, 0, 6), type == WeaponType.Pickaxe ? 10 : 20);
                    // This adds an empty child named CenterOfMass at local (0.3, 0).
                    New("CenterOfMass", hammer, .3f);
                    hammer.AddComponent<PhysicsWeapon2D>();
                    return PlayerLoop.Prefab(hammer);
                case WeaponType.Airplane:
                    var airplane = Body(New(name, null, 6, 1), 1);
                    // A gravity scale of 0 keeps the airplane's body out of gravity's pull.
                    airplane.GetComponent<Rigidbody2D>().gravityScale = 0;
                    airplane.AddComponent<ContinuousPhysicsMove2D>();
                    return PlayerLoop.Prefab(airplane);
                case WeaponType.Sawblade:
                    var sawblade = Body(New(name, null, 0, 6), 5);
                    sawblade.AddComponent<PhysicsRotation2D>();
                    return PlayerLoop.Prefab(sawblade);
                case WeaponType.Bomb:
                    var bomb = Body(New(name, null, 0, 6), 2);
                    // At half gravity the bomb falls more slowly than the other drop weapons.
                    bomb.GetComponent<Rigidbody2D>().gravityScale = .5f;
                    bomb.AddComponent<TimedExplosion>();
                    Explosion(bomb);
                    return PlayerLoop.Prefab(bomb);
                case WeaponType.Pistol:
                    return Gun<PistolMechanic>(name, 1);
                case WeaponType.Shotgun:
                    return Gun<ShotgunMechanic>(name, 1);
                case WeaponType.AssaultRifle:
                    // The pistol and shotgun get a fire rate of 1, the assault rifle and
                    // machinegun 0.1; Gun stores the value in the mechanic's FireRate field.
                    return Gun<AssaultRifleMechanic>(name, .1f);
                case WeaponType.Machinegun:
                    return Gun<MachinegunMechanic>(name, .1f);
                case WeaponType.RocketLauncher:
                    var launcher = Body(New(name, null, -6, 1), 1);
                    launcher.GetComponent<Rigidbody2D>().isKinematic = true;
                    New("Barrel", launcher);
                    // The rocket is a child at local (1, 0) and its own kinematic weapon-layer
                    // body, with radius 0.3 and the explosion effect; the launcher mechanic goes
                    // on the parent.
                    var rocket = Body(New("RocketLauncher_Rocket", launcher, 1), 1);
                    rocket.GetComponent<Rigidbody2D>().isKinematic = true;
                    rocket.GetComponent<Collider2D>().radius = .3f;
                    rocket.AddComponent<RocketMechanic>();
                    Explosion(rocket);
                    launcher.AddComponent<RocketLauncherMechanic>();
                    return PlayerLoop.Prefab(launcher);
                case WeaponType.Sword:
                    var sword = Body(New(name, null, 0, 6), 10);
                    sword.AddComponent<SwordRotateMechanic>();
                    return PlayerLoop.Prefab(sword);
                case WeaponType.Piston:
                    var piston = Body(New(name, null, -3, 1), 2);
                    // The slider's motor runs at speed 50 between translation limits of -4 and
                    // -0.8, and PulseMotorSpeed sits beside the joint.
                    var joint = piston.AddComponent<SliderJoint2D>();
                    joint.motor = new JointMotor2D { motorSpeed = 50 };
                    joint.limits = new JointTranslationLimits2D { min = -4, max = -.8f };
                    piston.AddComponent<PulseMotorSpeed>();
                    return PlayerLoop.Prefab(piston);
                case WeaponType.Chainsaw:
                    var chainsaw = Body(New(name, null, 0, 6), 5);
                    chainsaw.AddComponent<ChainsawMechanic>();
                    return PlayerLoop.Prefab(chainsaw);
                // The ball falls with mass 5 and the anvil with mass 150; any other type without
                // its own case also gets mass 5.
                default:
                    // Ball and anvil: they only fall
                    return PlayerLoop.Prefab(Body(New(name, null, 0, 6), type == WeaponType.Anvil ? 150 : 5));
            }
        }

        // A body on the weapons' layer
        private static GameObject Body(GameObject go, float mass)
        {
            // The sprite takes the object's name, so the object must already be named, as New
            // does, before Body is called.
            go.layer = WeaponLayer;
            go.AddComponent<Rigidbody2D>().mass = mass;
            go.AddComponent<Collider2D>();
            go.AddComponent<SpriteRenderer>().sprite = Blank(go.name);
            return go;
        }

        // A gun held in place, aimed from its barrel through its muzzle at the ragdoll; the four gun
        // mechanics share the names of their serialized fields
        private static GameObject Gun<T>(string name, float fireRate) where T : Component
        {
            // The gun sits at (-6, 1) with a kinematic body. Barrel sits at the gun's origin, and
            // Muzzle at local (1, 0) with its own sprite renderer.
            var gun = Body(New(name, null, -6, 1), 1);
            gun.GetComponent<Rigidbody2D>().isKinematic = true;
            New("Barrel", gun);
            New("Muzzle", gun, 1).AddComponent<SpriteRenderer>();
            var mechanic = gun.AddComponent<T>();
            // The fields are found by name through reflection among public instance fields. Every
            // T passed here therefore needs public fields FireRate of type float, MuzzleFlash and
            // bulletPrefab; a missing one makes GetField return null, and SetValue then throws a
            // NullReferenceException.
            foreach (var (field, value) in new (string, object)[] { ("FireRate", fireRate), ("MuzzleFlash", Blank("MuzzleFlash")), ("bulletPrefab", Bullet) })
                typeof(T).GetField(field).SetValue(mechanic, value);
            return PlayerLoop.Prefab(gun);
        }

        private static void Explosion(GameObject go)
        {
            // Each bomb or rocket gets two new blank explosion sprites, named Explosion0 and
            // Explosion1.
            var effect = go.AddComponent<ExplodeEffect>();
            effect.texture0 = Blank("Explosion0");
            effect.texture1 = Blank("Explosion1");
        }

        private static GameObject BuildBackground(int level)
        {
            // Level N gets an object named LevelNBackground with a sprite of the same name, such
            // as Level2Background for level 2.
            var background = New($"Level{level}Background");
            background.AddComponent<SpriteRenderer>().sprite = Blank(background.name);
            return PlayerLoop.Prefab(background);
        }

        // Head, body and legs held by their joints; each level's ragdoll earns more
        private static GameObject BuildRagdoll(int level)
        {
            var ragdoll = New($"Level{level}Ragdoll");
            ragdoll.AddComponent<RagdollManager>();
            // Head sits at y 2, Body at 1 and Legs at 0 under the ragdoll root, each on the
            // ragdoll layer.
            foreach (var (limb, y) in new[] { ("Head", 2), ("Body", 1), ("Legs", 0) })
            {
                var go = New(limb, ragdoll, 0, y);
                go.layer = RagdollLayer;
                go.AddComponent<Rigidbody2D>();
                go.AddComponent<Collider2D>();
                go.AddComponent<SpriteRenderer>().sprite = Blank(limb, 16);
                go.AddComponent<CollisionDetector2D>().LayerMask = 1 << WeaponLayer;
                var damager = go.AddComponent<SpriteDamager>();
                // Every limb gets the same damage colours, from dark red (0.5, 0, 0) to a brighter
                // red (0.9, 0.1, 0.1).
                damager.damageColorFrom = new Color(.5f, 0, 0);
                damager.damageColorTo = new Color(.9f, .1f, .1f);
                var controller = go.AddComponent<LimbController2D>();
                controller.limbColor = new Color(.9f, .7f, .6f);
                // The scale is the level number: ragdolls from level 1 get 1, and those from level
                // 3 get 3.
                controller.currencyEarnScale = level;
                go.AddComponent<Joint2D>();
            }
            return PlayerLoop.Prefab(ragdoll);
        }
    }

    #endregion
}
