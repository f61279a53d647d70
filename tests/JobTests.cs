/*
 * Plays the game's screens as a player would and checks what they show and what gets saved: the
 * home, shop and map screens of scene 0, then moving, fighting, pickups, skills, death and pause
 * in scene 1. PlayerPrefs are written before loading so the scene reads them as it starts, frames
 * are advanced with Wait, Hold and Click, and labels and images are read back by object name, with
 * a null Find meaning a panel is expected gone.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

// One test a job the game does, from the home screen through the maps.
public class JobTests : Play
{
    [Fact]
    public void HomeScreenPlaysItsMusicAndOpensAndClosesTheShop()
    {
        Load(0);
        Assert.Equal("HomeMusic", AudioManager.Instance.mainMusic.clip.name);
        Click(Find<HomeManager>("HomeManager").ShowShopPanel);
        Assert.NotNull(GameObject.Find("ShopPanel"));
        Click(Find<HomeManager>("HomeManager").HideShopPanel);
        Assert.Null(GameObject.Find("ShopPanel"));
    }

    [Fact]
    public void ShopTabsSwitchPanelsAndTheCoinCountFollowsTheSavedCoins()
    {
        // Written before the shop opens so the Coin label starts at 50; MoreCoin(100) and
        // ChangeCoin(30) must together bring both the saved value and the label to 120, that is 50
        // + 100 - 30.
        PlayerPrefs.SetInt("Coin", 50);
        OpenShop();
        ShopManager shop = ShopManager._instance;
        Assert.Equal("50", TextOf("Coin"));
        Click(shop.ShowWeaponTab);
        Assert.NotNull(GameObject.Find("WeaponShop"));
        Assert.Null(GameObject.Find("CharacterShop"));
        Assert.Equal("FocusTab", shop.weaponTab.sprite.name);
        Click(shop.ShowSkillTab);
        Assert.NotNull(GameObject.Find("SkillShop"));
        Assert.Null(GameObject.Find("WeaponShop"));
        Click(() => shop.MoreCoin(100));
        Click(() => shop.ChangeCoin(30));
        Assert.Equal(120, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("120", TextOf("Coin"));
        Click(shop.OpenMap);
        Assert.NotNull(GameObject.Find("MapPanel"));
    }

    [Fact]
    public void CharacterPageShowsRankNextRankProgressAndEquippedSkills()
    {
        PlayerPrefs.SetInt("Rank", 2);
        PlayerPrefs.SetInt("Skill0", 1);
        PlayerPrefs.SetInt("Skill1", 1);
        PlayerPrefs.SetInt("EquipSkill1", 1);
        OpenShop();
        // Fill amounts are floats, so the 0.4 bar is compared to three decimals.
        Assert.Equal("RANK 2", TextOf("Rank"));
        Assert.Equal("NEXT RANK : 6", TextOf("NextRank"));
        Assert.Equal(0.4f, Find<Image>("RankProgress").fillAmount, 3);
        Assert.Null(GameObject.Find("SkillSlot1"));
        Assert.NotNull(GameObject.Find("SkillSlot2"));
    }

    [Fact]
    public void WeaponShopUnlocksByRankAndSellsAnUpgrade()
    {
        PlayerPrefs.SetInt("Rank", 1);
        // Rank 1 must have unlocked weapon 3 but not weapon 5; the 250 coins pay one 200-coin
        // upgrade and leave 50, after which the offer rises to 400 with 1 of 3 bought.
        PlayerPrefs.SetInt("Coin", 250);
        OpenShop(shop => shop.ShowWeaponTab);
        Assert.Equal("Pistol", TextOf("WeaponName"));
        Assert.Equal(1, PlayerPrefs.GetInt("Weapon3"));
        Assert.Equal(0, PlayerPrefs.GetInt("Weapon5"));
        WeaponShop shop = Find<WeaponShop>("WeaponShop");
        Click(() => shop.ChooseWeapon(3));
        Assert.Equal("SMG", TextOf("WeaponName"));
        Assert.Equal("Upgrade for 200 coins[0/3]", TextOf("Upgrade"));
        Assert.Equal(1f, Find<Image>("WeaponSlot3").color.a);
        Click(shop.UpgradeWeapon);
        Assert.Equal(50, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(1, PlayerPrefs.GetInt("Upgrade_Weapon3"));
        Assert.Equal("Upgrade for 400 coins[1/3]", TextOf("Upgrade"));
    }

    [Fact]
    public void SkillShopEquipsAndUnequipsAnUnlockedSkill()
    {
        // With empty prefs skill 0 must already be open and skill 2 not: a first Equip saves
        // EquipSkill0 as 1, a second clears it, and on skill 2 Equip must save nothing.
        OpenShop(shop => shop.ShowSkillTab);
        SkillShop shop = Find<SkillShop>("SkillShop");
        Assert.Equal("Bomb", TextOf("SkillName"));
        Assert.Equal("Equip", TextOf("Equip"));
        Assert.Equal(0.2f, Find<Image>("SkillIcon2").color.a, 3);
        Click(shop.Equip);
        Assert.Equal(1, PlayerPrefs.GetInt("EquipSkill0"));
        Assert.Equal("Equiped", TextOf("Equip"));
        Click(shop.Equip);
        Assert.Equal(0, PlayerPrefs.GetInt("EquipSkill0"));
        Click(() => shop.ChooseSkill(2));
        Click(shop.Equip);
        Assert.Equal(0, PlayerPrefs.GetInt("EquipSkill2"));
    }

    [Fact]
    public void MapSelectShowsScoresAndLocksAndGoesOnlyToAnOpenMap()
    {
        // With 40 kills, map 2 must show 0 zombies left and no lock, while map 3 shows 60 left and
        // stays locked.
        PlayerPrefs.SetInt("ZombieKilled", 40);
        PlayerPrefs.SetInt("HighScore1", 7);
        OpenShop(shop => shop.OpenMap);
        MapSelector maps = Find<MapSelector>("MapPanel");
        Assert.Equal("7", TextOf("HighScore1"));
        Assert.Equal("0", TextOf("ZombiesLeft2"));
        Assert.Equal("60", TextOf("ZombiesLeft3"));
        Assert.False(Find<Image>("Lock2").enabled);
        Assert.True(Find<Image>("Lock3").enabled);
        Click(maps.Back);
        Assert.Null(GameObject.Find("MapPanel"));
        // The calls go to the MapSelector kept from before Back; GoMap(2) must leave scene 0
        // loaded and GoMap(1) must load scene 2.
        Click(() => maps.GoMap(2));
        Assert.Equal(0, Application.loadedLevel);
        Click(() => maps.GoMap(1));
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void LevelStartsWithItsMusicAndTheHudShowsWeaponKillsAndLife()
    {
        Load(1);
        Assert.Equal("MainMusic", AudioManager.Instance.mainMusic.clip.name);
        // The level starts on weapon 0, which has no Ammo label; 4 damage against the 10 life the
        // other tests assume must leave the bar at 0.6.
        Assert.Equal("Sword", TextOf("WeaponName"));
        Assert.Equal("Weapon0", Find<Image>("WeaponIcon").sprite.name);
        Assert.Null(GameObject.Find("Ammo"));
        Assert.Equal("0", TextOf("Kills"));
        Click(() => Player.GetComponent<WeaponManager>().ChangeToWeapon(1));
        Click(() => Player.GetComponent<PlayerHealth>().TakeDamage(4));
        Assert.Equal("Pistol", TextOf("WeaponName"));
        Assert.Equal("30", TextOf("Ammo"));
        Assert.Equal(0.6f, Find<Image>("LifeBar").fillAmount, 3);
    }

    [Fact]
    public void ArrowsMoveAndTurnThePlayerUpToTheRightLimitAndTheCameraFollowsWithinEight()
    {
        Load(1);
        Quiet();
        Transform player = Player.transform;
        // One second plus the frame after release must end between 2.8 and 3, about 3 units a
        // second, facing right as a negative x scale and with no velocity left on the body.
        Hold(KeyCode.RightArrow, 1);
        Assert.InRange(player.position.x, 2.8f, 3);
        Assert.True(player.localScale.x < 0);
        Assert.Equal(0, Player.GetComponent<Rigidbody2D>().velocity.x);
        // Four more seconds at that speed would pass 14, so the 10 to 11.5 range checks that the
        // player stops at the right limit; the camera, given 5 s to catch up, must stop just below
        // 8.
        Hold(KeyCode.RightArrow, 4);
        Assert.InRange(player.position.x, 10, 11.5f);
        Wait(5);
        Assert.InRange(Find<Transform>("Main Camera").position.x, 7.9f, 8);
        float x = player.position.x;
        Hold(KeyCode.LeftArrow, 1);
        Assert.InRange(player.position.x, x - 3.05f, x - 2.8f);
        Assert.True(player.localScale.x > 0);
    }

    [Fact]
    public void SwordAndBazookaKillZombiesAndAKillCountsOnce()
    {
        Load(1);
        Quiet();
        Zombie zombie = SpawnZombie(3);
        // Three seconds of S must kill the type 1 zombie at x 3 and count it only once.
        Hold(KeyCode.S, 3);
        Assert.True(zombie == null);
        Assert.Equal("1", TextOf("Kills"));
        Assert.True(Player.GetComponent<Animator>().GetBool("Attack1"));
        Assert.Equal("Gun0", AudioManager.Instance.characterSound.lastOneShot.name);

        WeaponManager weapons = Player.GetComponent<WeaponManager>();
        Click(() => weapons.ChangeToWeapon(7));
        SpawnZombie(6, 3);
        // Weapon 7 fires for 0.3 s at the type 3 zombie at x 6; 1.5 s later the second kill and 7
        // rounds must show.
        Wait(1);
        Click(weapons.StartAttack);
        Wait(0.3f);
        Click(weapons.StopAttack);
        Wait(1.5f);
        Assert.Equal("2", TextOf("Kills"));
        Assert.Equal("7", TextOf("Ammo"));
        Click(UIManager._UIManager.ShowPause);
        Assert.Equal("X2", TextOf("KilledResult"));
    }

    [Fact]
    public void ZombiesSpawnAtAnEdgeWalkToThePlayerAndBite()
    {
        Load(1);
        // Seeding fixes Random's draws, so after 2.1 s exactly one zombie exists, 13.5 to 14 from
        // the centre on either side, and ten more seconds bring it to attack.
        Random.seed = 1;
        Wait(2.1f);
        Zombie zombie = UnityEngine.Object.FindObjectsOfType<Zombie>().Single();
        Assert.InRange(Math.Abs(zombie.transform.position.x), 13.5f, 14);
        Wait(10);
        Assert.Equal(Zombie.ACTION.ATTACKING, zombie.currentAction);
        Assert.True(Player.GetComponent<PlayerHealth>().currentLife < 10);
    }

    [Fact]
    public void PickupsFallNearThePlayerAndUpTakesThem()
    {
        Load(1);
        GameObject.Find("ZombieGenerator").SetActive(false);
        Random.seed = 3;
        Wait(7);
        WeaponBox crate = UnityEngine.Object.FindObjectsOfType<WeaponBox>().Single();
        Assert.Equal(-2.5f, crate.transform.position.y, 2);
        TakePickup(crate.transform);
        // Taking the crate must select the weapon one above its weaponIndex.
        Assert.Equal(crate.weaponIndex + 1, Player.GetComponent<WeaponManager>().currentWeaponIndex);
        Wait(2.1f);
        // Holds once the crate is destroyed, since UnityEngine.Object equality treats destroyed
        // objects as null.
        Assert.True(crate == null);

        // With gifts off too, only a health box can come in the next 12 s; taking it must bring
        // life from 10 - 3 = 7 back to 10.
        GameObject.Find("GiftGenerator").SetActive(false);
        PlayerHealth health = Player.GetComponent<PlayerHealth>();
        health.TakeDamage(3);
        Wait(12);
        TakePickup(UnityEngine.Object.FindObjectsOfType<HealthBox>().Single().transform);
        Assert.Equal(10, health.currentLife);
    }

    /// <summary>
    /// Walks toward the box for |dx| / 3 seconds at the roughly 3 units a second measured above,
    /// then taps UpArrow for 0.1 s; a box 4.5 to the right gives 1.5 s of RightArrow.
    /// </summary>
    static void TakePickup(Transform box)
    {
        float dx = box.position.x - Player.transform.position.x;
        Hold(dx > 0 ? KeyCode.RightArrow : KeyCode.LeftArrow, Math.Abs(dx) / 3);
        Hold(KeyCode.UpArrow, 0.1f);
    }

    [Fact]
    public void AnEquippedSkillIsOfferedAndItsMissileBlastsNearbyZombies()
    {
        // Set before loading so the level offers skill 0; the missile from SpawnSkill must kill
        // the zombie at x -4 within 2 s.
        PlayerPrefs.SetInt("EquipSkill0", 1);
        Load(1);
        Quiet();
        Wait(10.1f);
        Image button = Find<Image>("SkillButton");
        Assert.True(button.enabled);
        Assert.Equal("Skill0", button.sprite.name);
        SpawnZombie(-4, 3);
        Click(Find<SkillGenerator>("SkillGenerator").SpawnSkill);
        Assert.False(button.enabled);
        Wait(2);
        Assert.Equal("1", TextOf("Kills"));
    }

    [Fact]
    public void DeathShowsTheResultsWithAnAdAndSavesThem()
    {
        // The 5 saved coins plus the 3 earned this run must be saved as 8, and the 25 kills must
        // become ZombieKilled, map 1's high score and the X25 label.
        PlayerPrefs.SetInt("Coin", 5);
        Load(1);
        Quiet();
        int ads = Advertisement.shown;
        GameManager._instance.zombieKilledTotal = 25;
        GameManager._instance.coin = 3;
        PlayerHealth health = Player.GetComponent<PlayerHealth>();
        // Life 2 and a zombie at x 1.2 must bring death within 2.5 s; the blood mask shows at
        // once, the game over panel only a second later.
        health.currentLife = 2;
        SpawnZombie(1.2f);
        Wait(2.5f);
        Assert.True(health.isDie);
        Assert.NotNull(GameObject.Find("BloodMask"));
        Assert.Null(GameObject.Find("GameOverPanel"));
        Wait(1);
        Assert.NotNull(GameObject.Find("GameOverPanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(ads + 1, Advertisement.shown);
        Assert.Equal(8, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(25, PlayerPrefs.GetInt("ZombieKilled"));
        Assert.Equal(2, PlayerPrefs.GetInt("EXP"));
        Assert.Equal(1, PlayerPrefs.GetInt("Rank"));
        Assert.Equal(25, PlayerPrefs.GetInt("HighScore1"));
        Assert.Equal("X25", TextOf("KilledResult"));
        Assert.Equal("Rank 1", TextOf("Rank"));
        Assert.Equal(0.2f, Find<Image>("RankBar").fillAmount, 3);
    }

    [Fact]
    public void PauseResumeRetryAndBackHome()
    {
        Load(1);
        int ads = Advertisement.shown;
        UIManager ui = UIManager._UIManager;
        Click(ui.ShowPause);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("ResumeButton"));
        Assert.Equal(ads + 1, Advertisement.shown);
        Click(ui.Resume);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("GameOverPanel"));
        // Retry must reload scene 1 with a new UIManager, so Back is called on the fresh instance,
        // not the kept ui.
        Click(ui.Retry);
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotSame(ui, UIManager._UIManager);
        Click(UIManager._UIManager.Back);
        Assert.Equal(0, Application.loadedLevel);
    }
}
