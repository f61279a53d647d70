// The game's scenes, built in code in the place of Unity's scene files: 0 Home, then the three
// maps. Art and sounds are blank placeholders, named sprites and clips.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Register reads the gun table from GunUpgradeSetting.json once and registers one builder per
/// scene: Home at build index 0 and the shared Map builder at 1 to 3. On each load SceneManager
/// runs a builder, which makes objects through Obj and the other helpers and wires behaviours
/// together by setting their public fields. Prefabs are kept out of the scene and handed to the
/// fields that spawn copies. Every scene shares the one GunUpgradeSetting in setting, and the layer
/// constants tie the masks to the zombie and crate layers.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Masks are built as 1 &lt;&lt; layer, so the guns', bomb's and cannon's zombieMask is 256 and
    /// the WeaponManager's giftMask is 512.
    /// </summary>
    const int ZombieLayer = 8, GiftLayer = 9;
    /// <summary>
    /// Shared by every scene built here and by the scripts it is handed to; it stays null until
    /// Register runs, which makes it the once-only flag.
    /// </summary>
    static GunUpgradeSetting setting;

    // Per weapon: how the Gun shoots, its cooldown and whether it pierces every zombie in line.
    static readonly (Gun.WEAPON_TYPE type, float coolDown, bool killAll)[] guns =
    {
        (Gun.WEAPON_TYPE.sword, 0.4f, false), (Gun.WEAPON_TYPE.pistol, 0.35f, false), (Gun.WEAPON_TYPE.pistol, 0.5f, false),
        (Gun.WEAPON_TYPE.machine, 0.12f, false), (Gun.WEAPON_TYPE.machine, 0.1f, false), (Gun.WEAPON_TYPE.machine, 0.06f, false),
        (Gun.WEAPON_TYPE.pistol, 0.8f, true), (Gun.WEAPON_TYPE.bazooka, 1f, false), (Gun.WEAPON_TYPE.machine, 0.15f, true),
        (Gun.WEAPON_TYPE.sword, 0.15f, false),
    };

    /// <summary>Loads the weapon table and registers the scenes in build order, once.</summary>
    public static void Register()
    {
        // A second call would append the four scenes again after the first.
        if (setting != null) return;
        setting = ScriptableObject.CreateInstance<GunUpgradeSetting>();
        // The JSON sits beside the program; if it is missing, ReadAllText throws before the input
        // loop starts, and the program stops there.
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GunUpgradeSetting.json")), setting);
        // Config i gets a sprite named Weapon i, the same name the weapon objects and shop icons
        // use.
        for (int i = 0; i < setting.arrayGunConfigs.Length; i++)
            setting.arrayGunConfigs[i].weaponIcon = Art("Weapon" + i);
        // Build index is the order of these calls, so Map1 is 1 and Map3 is 3.
        SceneManager.AddScene("Home", Home);
        SceneManager.AddScene("Map1", Map);
        SceneManager.AddScene("Map2", Map);
        SceneManager.AddScene("Map3", Map);
    }

    static void Home()
    {
        var audio = Obj("AudioManager");
        var sound = audio.AddComponent<AudioManager>();
        // Two AudioSources on one object; the fields keep them apart, while
        // GetComponent<AudioSource> would find characterSound, the first one added.
        sound.characterSound = audio.AddComponent<AudioSource>();
        sound.mainMusic = audio.AddComponent<AudioSource>();
        sound.gunSoundList = Many(10, i => Clip("Gun" + i)).ToList();
        sound.gunSoundVoiceList = Many(10, i => Clip("GunVoice" + i)).ToList();
        sound.skillVoiceList = Many(3, i => Clip("SkillVoice" + i)).ToList();
        sound.hurt = Clip("Hurt");
        sound.click = Clip("Click");
        sound.mainMusicMfx = Clip("MainMusic");
        sound.homeMfx = Clip("HomeMusic");
        sound.bossMfx = Clip("BossMusic");
        Obj("AdsControl").AddComponent<AdsControl>();

        var home = Obj("HomeManager").AddComponent<HomeManager>();
        Picture("ShopButton", home.transform);
        // ShopPanel is a root created inactive, so neither its behaviours nor its children's Awake
        // until it is activated.
        var shop = Obj("ShopPanel", null, false).AddComponent<ShopManager>();
        home.shopPanel = shop.gameObject;
        shop.focusTab = Art("FocusTab");
        shop.hideTab = Art("HideTab");
        shop.characterTab = Picture("CharacterTab", shop.transform);
        shop.weaponTab = Picture("WeaponTab", shop.transform);
        shop.skillTab = Picture("SkillTab", shop.transform);
        shop.coinValueText = Label("Coin", shop.transform);
        Picture("MapButton", shop.transform);
        Picture("CloseButton", shop.transform);

        // Of the three tab panels under ShopPanel only CharacterShop is created active; WeaponShop
        // and SkillShop neither wake nor update until they are shown.
        var character = Obj("CharacterShop", shop.transform).AddComponent<CharacterShop>();
        shop.characterPanel = character.gameObject;
        character._setting = setting;
        character.skillSlot1 = Picture("SkillSlot1", character.transform, "Skill0").gameObject;
        character.skillSlot2 = Picture("SkillSlot2", character.transform, "Skill1").gameObject;
        character.skillSlot3 = Picture("SkillSlot3", character.transform, "Skill2").gameObject;
        character.currentRankText = Label("Rank", character.transform);
        character.nextRankText = Label("NextRank", character.transform);
        character.rankProgress = Picture("RankProgress", character.transform);

        var weapons = Obj("WeaponShop", shop.transform, false).AddComponent<WeaponShop>();
        shop.weaponPanel = weapons.gameObject;
        weapons._setting = setting;
        weapons.lockBg = Art("LockBg");
        weapons.unlockBg = Art("UnlockBg");
        // A null sprite leaves the slot backgrounds without one, which show prints as -. The nine
        // slots and icons cover weapons 1 to 9 only, so WeaponIcon1 shows Weapon1 and weapon 0,
        // the starting sword, has no slot.
        weapons.weaponBg = Many(9, i => Picture("WeaponSlot" + (i + 1), weapons.transform, null));
        weapons.weaponIcon = Many(9, i => Picture("WeaponIcon" + (i + 1), weapons.transform, "Weapon" + (i + 1)));
        // Here name is WeaponShop's own Text member, which hides Object's string name.
        weapons.name = Label("WeaponName", weapons.transform);
        weapons.description = Label("WeaponDescription", weapons.transform);
        weapons.upgradeText = Label("Upgrade", weapons.transform);

        var skills = Obj("SkillShop", shop.transform, false).AddComponent<SkillShop>();
        shop.skillPanel = skills.gameObject;
        skills.skillSlot = new[]
        {
            new SkillShop.SkillInfo { name = "Bomb", description = "A missile that blasts every zombie within 5.", rankToUnlock = 0 },
            new SkillShop.SkillInfo { name = "Double Bomb", description = "Two missiles, one on each side.", rankToUnlock = 1 },
            new SkillShop.SkillInfo { name = "Cannon", description = "A cannon that fires for 15 seconds.", rankToUnlock = 2 },
        };
        skills.iconList = Many(3, i => Picture("SkillIcon" + (i + 1), skills.transform, "Skill" + i));
        skills.skillName = Label("SkillName", skills.transform);
        skills.skillDescription = Label("SkillDescription", skills.transform);
        skills.equipText = Label("Equip", skills.transform);

        var maps = Obj("MapPanel", null, false).AddComponent<MapSelector>();
        // Chained assignment: shop.mapPanel and maps.mapPanel both get the MapPanel object itself,
        // a root that starts inactive.
        shop.mapPanel = maps.mapPanel = maps.gameObject;
        maps.enemyToUnlock = new[] { 30, 100 };
        maps.unlockIcon = Many(3, i => Picture("Lock" + (i + 1), maps.transform, "Lock"));
        maps.highScoreText1 = Label("HighScore1", maps.transform);
        maps.highScoreText2 = Label("HighScore2", maps.transform);
        maps.highScoreText3 = Label("HighScore3", maps.transform);
        maps.leftZombie2 = Label("ZombiesLeft2", maps.transform);
        maps.leftZombie3 = Label("ZombiesLeft3", maps.transform);
    }

    static void Map()
    {
        Obj("GameManager").AddComponent<GameManager>();
        // The 80 by 2 box centred at y -4 has its top at -3, and the player's 1 by 2 box centred
        // at -2 has its bottom at -3, so the player starts exactly on the ground.
        Obj("Ground", null, true, 0, -4).AddComponent<BoxCollider2D>().size = new Vector2(80, 2);

        var player = Obj("Player", null, true, 0, -2);
        player.tag = "Player";
        // Scale x of -1 mirrors the player and everything under it: a child's local x is
        // multiplied by the parent's lossyScale, so local -0.8 lands at world +0.8.
        player.transform.localScale = new Vector3(-1, 1, 1);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        player.AddComponent<Animator>();
        player.AddComponent<PlayerAnimation>();
        player.AddComponent<PlayerHealth>().maxLife = 10;
        // Negative, so that the left arrow's +1 moves left (see PlayerController).
        player.AddComponent<PlayerController>().moveSpeed = -3;
        Obj("PlayerSprite", player.transform).AddComponent<SpriteRenderer>();
        var weapons = player.AddComponent<WeaponManager>();
        weapons.detectPoint = Obj("DetectPoint", player.transform, true, 0, -0.5f).transform;
        weapons.giftMask = 1 << GiftLayer;
        weapons._gunUpgrade = setting;

        var bullet = Prefab("Bullet");
        bullet.AddComponent<SpriteRenderer>();
        var explosion = Prefab("Explosion");
        explosion.AddComponent<Bomb>().zombieMask = 1 << ZombieLayer;
        explosion.AddComponent<ParticleSystem>();
        var shell = Prefab("BazookaShell");
        var bazooka = shell.AddComponent<BazookaBullet>();
        bazooka.moveSpeed = 12;
        bazooka.explosion = explosion;
        Trigger(shell, 0.5f, 0.3f);
        // Only Weapon0 is created active, so the player starts with the sword; the other Gun
        // scripts do not Awake until their weapon object is activated.
        weapons.weaponList = Many(10, i =>
        {
            var weapon = Obj("Weapon" + i, player.transform, i == 0);
            weapon.AddComponent<SpriteRenderer>().sprite = Art("Weapon" + i);
            var gun = weapon.AddComponent<Gun>();
            (gun.currentWeapon, gun.coolDown, gun.killAll) = guns[i];
            gun.zombieMask = 1 << ZombieLayer;
            // With the player's -1 scale, ShootPoint at local (-0.8, 0.3) starts at world (0.8,
            // -1.7) and Muzzle at (0.9, -1.7).
            gun.shootPoint = Obj("ShootPoint", weapon.transform, true, -0.8f, 0.3f).transform;
            // Swords leave bulletObj and shootEffect unset; the bazooka fires the shell prefab and
            // every other gun the shared bullet.
            if (gun.currentWeapon != Gun.WEAPON_TYPE.sword)
            {
                gun.bulletObj = gun.currentWeapon == Gun.WEAPON_TYPE.bazooka ? shell : bullet;
                gun.shootEffect = Obj("Muzzle", weapon.transform, true, -0.9f, 0.3f).AddComponent<ParticleSystem>();
            }
            return weapon;
        });

        var camera = Obj("Main Camera");
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<CameraFollow>().Target = player.transform;

        var zombies = Obj("ZombieGenerator").AddComponent<ZombieGenerator>();
        zombies.totalZombieMax = 100;
        zombies.speedGenerate = 3;
        zombies.level2 = 10;
        zombies.level3 = 20;
        zombies.leftSpawnPoint = Obj("LeftSpawnPoint", null, true, -14, -2).transform;
        zombies.rightSpawnPoint = Obj("RightSpawnPoint", null, true, 14, -2).transform;
        // These effect prefabs are made once and shared by all three zombie types; AutoDestroy
        // gets 1 s for blood and 2 s for the coin.
        var blood1 = Effect("Blood1", 1);
        var blood2 = Effect("Blood2", 1);
        var coin = Effect("Coin", 2);
        GameObject Zombie(int type, float speed, int life)
        {
            var z = Prefab("Zombie" + type);
            z.tag = "Enemy";
            z.layer = ZombieLayer;
            // A trigger collider rests on nothing, so gravity 0 is what keeps the zombie at its
            // spawn height of y -2.
            z.AddComponent<Rigidbody2D>().gravityScale = 0;
            Trigger(z, 1, 2);
            z.AddComponent<Animator>();
            var zombie = z.AddComponent<Zombie>();
            zombie.moveSpeed = speed;
            zombie.coolDownAttack = 1;
            zombie._bloodEffect1 = blood1;
            zombie._bloodEffect2 = blood2;
            zombie.coin = coin;
            z.AddComponent<ZombieHealth>().maxLife = life;
            Obj("ZombieSprite", z.transform).AddComponent<SpriteRenderer>();
            return z;
        }
        zombies.zombieObj1 = Zombie(1, 1.5f, 3);
        zombies.zombieObj2 = Zombie(2, 2, 6);
        zombies.zombieObj3 = Zombie(3, 1, 12);

        var gifts = Obj("GiftGenerator").AddComponent<GiftGenerator>();
        gifts.minRange = -4;
        gifts.maxRange = 4;
        gifts.timeRepeating = 15;
        // The weapon crate is tagged Gift, not WeaponBox, while the health box's tag equals its
        // name.
        gifts.giftObj = Box("WeaponBox", "Gift");
        var crate = gifts.giftObj.AddComponent<WeaponBox>();
        crate.weaponIconList = Many(9, i => Art("Weapon" + (i + 1)));
        crate.weaponIcon = Obj("WeaponBoxIcon", crate.transform).AddComponent<SpriteRenderer>();
        crate._set = setting;
        var health = Obj("HealthBoxGenerator").AddComponent<HealthBoxGenerator>();
        health.minRange = -4;
        health.maxRange = 4;
        health.timeRepeating = 20;
        health.giftObj = Box("HealthBox", "HealthBox");
        health.giftObj.AddComponent<HealthBox>();

        var ui = Obj("UIManager").AddComponent<UIManager>();
        ui.weaponManager = weapons;
        ui._gunUpgrade = setting;
        ui.weaponIcon = Picture("WeaponIcon", ui.transform);
        ui.weaponName = Label("WeaponName", ui.transform);
        ui.gunBulletValue = Label("Ammo", ui.transform);
        ui.zombieKilledValue = Label("Kills", ui.transform);
        ui.playerLifeBar = Picture("LifeBar", ui.transform);
        // The combo labels, combo image and blood mask start inactive; Label leaves a Text empty,
        // so the fixed captions COMBO and COIN are set here.
        ui.comboValue = Label("ComboValue", ui.transform, false);
        ui.comboLabel = Label("ComboLabel", ui.transform, false);
        ui.comboLabel.text = "COMBO";
        ui.comboImage = Picture("ComboImage", ui.transform, null, false);
        ui.comboIcon = Many(4, i => Art("Combo" + i));
        ui.bloodMask = Picture("BloodMask", ui.transform, null, false).gameObject;
        Picture("PauseButton", ui.transform);
        Picture("AttackButton", ui.transform);
        var panel = Obj("GameOverPanel", ui.transform, false).transform;
        ui.gameOverPanel = panel.gameObject;
        // An empty sprite name names the sprite after the object, ResumeButton; it starts inactive
        // inside the inactive GameOverPanel.
        ui.resumeBtn = Picture("ResumeButton", panel, "", false).gameObject;
        Picture("BackButton", panel);
        Picture("RetryButton", panel);
        ui.coinResultText = Label("CoinResult", panel);
        ui.zombieKilledText = Label("KilledResult", panel);
        ui.highScoreAreaText = Label("HighScoreArea", panel);
        ui.highScoreTotalText = Label("HighScoreTotal", panel);
        ui.expText = Label("Exp", panel);
        ui.rankText = Label("Rank", panel);
        ui.nextRankText = Label("NextRank", panel);
        ui.coinText = Label("CoinLabel", panel);
        ui.coinText.text = "COIN";
        ui.rankSprite = Picture("RankBar", panel);

        var skills = Obj("SkillGenerator").AddComponent<SkillGenerator>();
        skills.coolDown = 10;
        skills.skillIconList = Many(3, i => Art("Skill" + i));
        skills.skillImage = Picture("SkillButton", ui.transform);
        skills.skillImage.gameObject.AddComponent<Button>();
        skills.bomb = Prefab("Missile");
        var missile = skills.bomb.AddComponent<Missile>();
        missile.movepSpeed = 8;
        missile.explosion = explosion;
        Trigger(skills.bomb, 0.5f, 1);
        skills.cannon = Prefab("Cannon");
        var cannon = skills.cannon.AddComponent<Cannon>();
        // The cannon prefab reuses the shared bullet and zombie mask, with its shoot point at
        // local (1, 0.5) and an AudioSource of its own.
        cannon._dir = 1;
        cannon.coolDown = 0.5f;
        cannon.bulletObj = bullet;
        cannon.shootPoint = Obj("CannonShootPoint", cannon.transform, true, 1, 0.5f).transform;
        cannon.zombieMask = 1 << ZombieLayer;
        cannon.shootSfx = Clip("CannonShot");
        cannon.gameObject.AddComponent<AudioSource>();
        Trigger(skills.cannon, 1, 1);
    }

    /// <summary>
    /// The parent is set before the position, so localPosition is relative to it. SetActive runs
    /// Wake before any component is added; while a scene builds, the loading flag makes Wake
    /// return, and LoadPending wakes every root with its components once the builder returns.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// MakePrefab takes the object out of the scene roots; children attached with Obj hang under
    /// its transform, so the whole prefab stays out of the scene and never wakes, while its copies
    /// are woken.
    /// </summary>
    static GameObject Prefab(string name) => new GameObject(name).MakePrefab();

    static GameObject Effect(string name, float lifeTime)
    {
        var effect = Prefab(name);
        effect.AddComponent<ParticleSystem>();
        effect.AddComponent<AutoDestroy>().lifeTime = lifeTime;
        return effect;
    }

    // A crate that falls to the ground, on the layer that giftMask names.
    static GameObject Box(string name, string tag)
    {
        var box = Prefab(name);
        box.tag = tag;
        box.layer = GiftLayer;
        box.AddComponent<Rigidbody2D>();
        box.AddComponent<BoxCollider2D>();
        box.AddComponent<Animator>();
        return box;
    }

    static void Trigger(GameObject g, float width, float height)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = true;
    }

    static Text Label(string name, Transform parent, bool active = true) => Obj(name, parent, active).AddComponent<Text>();

    /// <summary>
    /// The sprite argument chooses the image: "" (the default) names the sprite after the object,
    /// null leaves none, and any other text is the sprite name, so Picture("Lock1", t, "Lock")
    /// shows Lock.
    /// </summary>
    static Image Picture(string name, Transform parent, string sprite = "", bool active = true)
    {
        var image = Obj(name, parent, active).AddComponent<Image>();
        if (sprite != null) image.sprite = Art(sprite == "" ? name : sprite);
        return image;
    }

    /// <summary>
    /// Each call makes a new Sprite, so two sprites of one name are different objects and match
    /// only by name.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Builds eagerly in index order 0 to count - 1, so objects enter the hierarchy in that order,
    /// which Show and Find follow.
    /// </summary>
    static T[] Many<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();
}
