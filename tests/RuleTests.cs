/*
 * Checks the game's rules end to end in a running scene: rank from saved EXP, shop prices and
 * locks, weapon ammo and hits, zombie tiers, combo, pause, crate expiry and the cannon skill. Each
 * test first writes PlayerPrefs, then loads the level or opens the shop, drives the UI and input
 * through the Play helpers, waits in game time, and asserts on saved prefs, UI text and scene
 * objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : Play
{
    /// <summary>
    /// EXP 1 still gives rank 0 while EXP 2 gives rank 1. The bar fills rank/5, so rank 1 gives
    /// 0.2, compared to three decimals.
    /// </summary>
    [Theory]
    [InlineData(1, 0)]
    [InlineData(2, 1)]
    public void RankCountsTheThresholdsThatTheSavedExpPassesStrictly(int exp, int rank)
    {
        PlayerPrefs.SetInt("EXP", exp);
        Load(1);
        Click(UIManager._UIManager.ShowPause);
        Assert.Equal(rank, PlayerPrefs.GetInt("Rank"));
        Assert.Equal("Rank " + rank, TextOf("Rank"));
        Assert.Equal(rank / 5f, Find<Image>("RankBar").fillAmount, 3);
    }

    [Fact]
    public void CharacterPageAtTheTopRankShowsFullRank()
    {
        // Rank 5 is treated as the top rank here, so there is no next rank to show and the
        // progress bar is full.
        PlayerPrefs.SetInt("Rank", 5);
        OpenShop();
        Assert.Equal("FULL RANK", TextOf("NextRank"));
        Assert.Equal(1f, Find<Image>("RankProgress").fillAmount);
    }

    [Fact]
    public void PauseAndGameOverAtTheTopRankShowFullRank()
    {
        // EXP 16 reaches the top rank. The game-over panel is checked after a 1.1 second wait, by
        // which time the game is frozen with timeScale 0.
        PlayerPrefs.SetInt("EXP", 16);
        Load(1);
        Click(UIManager._UIManager.ShowPause);
        Assert.Equal("FULL RANK", TextOf("NextRank"));
        Assert.Equal(1f, Find<Image>("RankBar").fillAmount);
        Click(UIManager._UIManager.Resume);
        Click(UIManager._UIManager.ShowGameOver);
        Wait(1.1f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("FULL RANK", TextOf("NextRank"));
    }

    [Fact]
    public void AnUpgradeNeedsTheCoinsAndStopsAtTheLastPrice()
    {
        // 50 coins do not buy the first weapon's upgrade, so both the coins and Upgrade_Weapon1
        // stay unchanged. Weapon 2 is already at 3 of 3, so even 5000 coins buy nothing more.
        PlayerPrefs.SetInt("Coin", 50);
        PlayerPrefs.SetInt("Upgrade_Weapon2", 3);
        OpenShop(shop => shop.ShowWeaponTab);
        WeaponShop weapons = Find<WeaponShop>("WeaponShop");
        Click(weapons.UpgradeWeapon);
        Assert.Equal(50, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(0, PlayerPrefs.GetInt("Upgrade_Weapon1"));
        Click(() => weapons.ChooseWeapon(2));
        Assert.Equal("Full upgrade [3/3]", TextOf("Upgrade"));
        PlayerPrefs.SetInt("Coin", 5000);
        Click(weapons.UpgradeWeapon);
        Assert.Equal(5000, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(3, PlayerPrefs.GetInt("Upgrade_Weapon2"));
    }

    [Fact]
    public void LockedWeaponsAndSkillsTellTheRankThatUnlocksThem()
    {
        // A locked item shows its unlock rank instead of a description, and its upgrade or equip
        // button text is empty.
        OpenShop(shop => shop.ShowWeaponTab);
        Click(() => Find<WeaponShop>("WeaponShop").ChooseWeapon(9));
        Assert.Equal("Chainsaw", TextOf("WeaponName"));
        Assert.Equal("Unlock with Rank 5", TextOf("WeaponDescription"));
        Assert.Equal("", TextOf("Upgrade"));
        Click(ShopManager._instance.ShowSkillTab);
        Click(() => Find<SkillShop>("SkillShop").ChooseSkill(2));
        Assert.Equal("Unlock by Rank 2", TextOf("SkillDescription"));
        Assert.Equal("", TextOf("Equip"));
    }

    [Fact]
    public void AmmoGrowsWithTheUpgradeAndRunningOutGoesBackToTheSword()
    {
        // At upgrade level 2, weapon 1 starts with 90 bullets. Leaving one bullet and firing it
        // with S empties the weapon, which switches back to index 0, the sword.
        PlayerPrefs.SetInt("Upgrade_Weapon1", 2);
        Load(1);
        Quiet();
        WeaponManager weapons = Player.GetComponent<WeaponManager>();
        Click(() => weapons.ChangeToWeapon(1));
        Assert.Equal(90, weapons.currentBullet);
        weapons.currentBullet = 1;
        Wait(0.5f);
        Hold(KeyCode.S, 0.1f);
        Assert.Equal(0, weapons.currentWeaponIndex);
        Assert.Equal("Sword", TextOf("WeaponName"));
    }

    [Theory]
    [InlineData(1, "1")]
    [InlineData(6, "2")]
    public void AGunHitsTheFirstZombieInLineAndAKillAllGunEveryOne(int weapon, string kills)
    {
        Load(1);
        Quiet();
        Click(() => Player.GetComponent<WeaponManager>().ChangeToWeapon(weapon));
        Wait(1);
        // Two one-hit zombies stand in line at x 3 and 4. Weapon 1 kills only the nearer one,
        // while weapon 6 kills both, giving "1" and "2".
        foreach (float x in new[] { 3f, 4f }) SpawnZombie(x).GetComponent<ZombieHealth>().maxLife = 1;
        Hold(KeyCode.S, 0.05f);
        Wait(0.1f);
        Assert.Equal(kills, TextOf("Kills"));
    }

    [Fact]
    public void ZombieGeneratorMovesUpATierAfterTenAndTwentySpawns()
    {
        Load(1);
        Quiet();
        // A fixed seed makes the 30 spawns repeatable. The first seven characters of each name,
        // such as "Zombie1", drop any suffix Unity adds to clones.
        Random.seed = 7;
        for (int i = 0; i < 30; i++) zombies.GenZombie();
        string[] names = Object.FindObjectsOfType<Zombie>().Select(z => z.gameObject.name.Substring(0, 7)).ToArray();
        // Spawns 1 to 10 are all tier 1, spawns 11 to 20 include tier 2 but no tier 3, and spawns
        // after 20 include tier 3.
        Assert.All(names.Take(10), name => Assert.Equal("Zombie1", name));
        Assert.Contains("Zombie2", names.Skip(10).Take(10));
        Assert.DoesNotContain("Zombie3", names.Skip(10).Take(10));
        Assert.Contains("Zombie3", names.Skip(20));
    }

    [Fact]
    public void TheComboShowsFromTenKillsAndHidesWhenThePlayerIsHurt()
    {
        Load(1);
        Quiet();
        GameManager._instance.zombieKilledCombo = 9;
        Wait(0.5f);
        // GameObject.Find only returns active objects, so a null result means the combo is hidden
        // at 9 kills.
        Assert.Null(GameObject.Find("ComboValue"));
        // One kill takes the combo from 9 to 10, which makes it visible. Taking damage hides it
        // and resets the count to 0.
        SpawnZombie(1.5f).GetComponent<ZombieHealth>().maxLife = 1;
        Hold(KeyCode.S, 0.1f);
        Assert.Equal("10", TextOf("ComboValue"));
        Assert.NotNull(GameObject.Find("ComboImage"));
        Click(() => Player.GetComponent<PlayerHealth>().TakeDamage(1));
        Assert.Null(GameObject.Find("ComboValue"));
        Assert.Equal(0, GameManager._instance.zombieKilledCombo);
    }

    [Theory]
    [InlineData(5, 10)]
    [InlineData(12, 12)]
    public void PauseKeepsTheHighScoreUnlessBeatenAndSavesNoCoins(int kills, int highScore)
    {
        // The stored high score is 10. Five kills keep it, and twelve kills replace it. The 3
        // coins earned in the game are not saved on pause.
        PlayerPrefs.SetInt("HighScore1", 10);
        Load(1);
        GameManager._instance.zombieKilledTotal = kills;
        GameManager._instance.coin = 3;
        Click(UIManager._UIManager.ShowPause);
        Assert.Equal(highScore.ToString(), TextOf("HighScoreTotal"));
        Assert.Equal(highScore, PlayerPrefs.GetInt("HighScore1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void APausedGameStandsStill()
    {
        Load(1);
        Quiet();
        Zombie zombie = SpawnZombie(-6);
        Click(UIManager._UIManager.ShowPause);
        // While paused, holding right for a second moves neither the player nor the zombie at -6.
        // After resuming, the zombie moves past -5 within a second.
        Hold(KeyCode.RightArrow, 1);
        Assert.Equal(0, Player.transform.position.x);
        Assert.Equal(-6, zombie.transform.position.x);
        Click(UIManager._UIManager.Resume);
        Wait(1);
        Assert.True(zombie.transform.position.x > -5);
    }

    [Fact]
    public void AnUntakenCrateDisappearsAfterSixSeconds()
    {
        Load(1);
        // Turning off the generator leaves the crate as the only spawned object, and Single fails
        // unless exactly one crate exists after 5.2 seconds.
        GameObject.Find("ZombieGenerator").SetActive(false);
        Wait(5.2f);
        WeaponBox crate = Object.FindObjectsOfType<WeaponBox>().Single();
        // At 13 seconds in total the Disappear flag is set, and 0.3 seconds later the crate is
        // destroyed, which Unity's == null reports.
        Wait(7.8f);
        Assert.True(crate.GetComponent<Animator>().GetBool("Disappear"));
        Wait(0.3f);
        Assert.True(crate == null);
    }

    [Fact]
    public void TheCannonShootsZombiesAheadForFifteenSeconds()
    {
        PlayerPrefs.SetInt("EquipSkill2", 1);
        Load(1);
        Quiet();
        // After a 10.1 second wait, the equipped cannon is spawned with a zombie ahead at x 7. Two
        // seconds later it has one kill, and it is gone 15.5 seconds after spawning.
        Wait(10.1f);
        SpawnZombie(7);
        Click(Find<SkillGenerator>("SkillGenerator").SpawnSkill);
        Wait(2);
        Assert.Equal("1", TextOf("Kills"));
        Assert.NotNull(GameObject.Find("Cannon(Clone)"));
        Wait(13.5f);
        Assert.Null(GameObject.Find("Cannon(Clone)"));
    }
}
