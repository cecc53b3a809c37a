/*
 * Drives a running game scene end to end. Each test scripts the scene with Run commands (an
 * object, a method and its arguments, or wait, axis and touch input), steps time with Host.Frame
 * or Host.Run, and then checks component fields, objects found by name and the logged Output.
 * Because objects are looked up by name each time, a null lookup is how a test detects that a game
 * object was destroyed. Many tests begin with GameController SwitchIntro false before stepping
 * time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

public class WorldTests : SceneTest
{
    /// <summary>
    /// Searches by name on every call, so it returns null once the object is gone; Me and Wc
    /// re-resolve the player through it each time they are read.
    /// </summary>
    static GameObject F(string name) { return GameObject.Find(name); }
    static Player Me { get { return F("FPSController").GetComponent<Player>(); } }
    static WeaponController Wc { get { return F("FPSController").GetComponent<WeaponController>(); } }

    [Fact]
    public void BotsChaseThenStopToShootThenChaseAgain()
    {
        Run("GameController SwitchIntro false");
        var bot = F("Bot1").GetComponent<ShootingBotController>();
        string states = "";
        float shotFrom = 0;
        for (int i = 0; i < 600; i++)
        {
            Host.Frame();
            // The zero check keeps the distance from the first frame in state 1, ignoring later
            // frames in that state.
            if (bot.state == 1 && shotFrom == 0) shotFrom = Vector3.Distance(bot.transform.position, Me.transform.position);
            states += bot.state;
        }
        // One digit is appended per frame, so the pattern requires a run of state 0, then state 1,
        // then a return to 0.
        Assert.Matches("^0+1+0", states);
        Assert.InRange(shotFrom, 1, 15);
        Assert.True(Me.health < 10000);
    }

    [Fact]
    public void FarBotIsRemovedAndDeadBotLeavesCoinAndRagdoll()
    {
        Run("GameController SwitchIntro false");
        // Bot2 is moved far from the player; within 0.6 s it must be destroyed and the bot count
        // must drop to 1.
        F("Bot2").transform.position = new Vector3(50, 1, 50);
        Host.Run(0.6f);
        Assert.Null(F("Bot2"));
        Assert.Equal(1, Gc.botNum);
        var bot = F("Bot1").GetComponent<ShootingBotController>();
        // Health is zeroed directly, and one frame must be enough to replace the bot with a coin
        // and a ragdoll that uses its mesh material.
        bot.GetComponent<Player>().health = 0;
        Host.Frame();
        Assert.Null(F("Bot1"));
        Assert.Equal(0, Gc.botNum);
        Assert.NotNull(F("Coin(Clone)"));
        Assert.Equal(bot.meshObj.material, F("BotRagDoll(Clone)").GetComponent<SkinnedMeshRenderer>().material);
    }

    [Fact]
    public void FireSpendsRoundsReloadsAndStopsWhenEmpty()
    {
        Run("FPSController ChangeWeaponTo 7", "FPSController Fire");
        Weapon w = Wc.weapons[7];
        Assert.True(w.gameObject.activeSelf && !Wc.weapons[0].gameObject.activeSelf);
        // One shot from a full magazine leaves 29 rounds.
        Assert.Equal(29, w.bulletsInMag);
        Assert.NotNull(F("PlayerBullet(Clone)"));
        w.bulletsInMag = 0;
        // Firing with an empty magazine reloads first: one spare magazine is used (leaving 2) and
        // the shot takes the fresh magazine to 29.
        Run("FPSController Fire");
        Assert.Equal(new[] { 29, 2 }, new[] { w.bulletsInMag, w.bulletsMag });
        w.bulletsInMag = w.bulletsMag = 0;
        // With no rounds and no spare magazines, firing must clear canFire.
        Run("FPSController Fire");
        Assert.False(w.canFire);
    }

    [Fact]
    public void GrenadeHurtsByDistanceAndBulletsDownTankAndHelicopter()
    {
        Run("GameController SwitchIntro false", "FPSController ChangeWeaponTo 6", "FPSController Fire");
        GameObject bot = F("Bot1");
        bot.GetComponent<Player>().SetActive(false);
        // The bot and its agent are switched off so it stays 7.25 units away. The grenade does
        // nothing by 1.9 s and has taken 27 of 100 health by 2.1 s.
        bot.GetComponent<NavMeshAgent>().enabled = false;
        bot.transform.position = new Vector3(0, 1, 7.25f);
        Host.Run(1.9f);
        Assert.Equal(100, bot.GetComponent<Player>().health);
        Host.Run(0.2f);
        Assert.Equal(100 - 27, bot.GetComponent<Player>().health);

        GameObject tank = F("Tank"), helic = F("Helicopter");
        tank.transform.position = new Vector3(0, 1, 6);
        Run("FPSController ChangeWeaponTo 7", "FPSController Fire", "wait 0.4");
        Assert.False(tank.GetComponent<Rigidbody>().isKinematic);
        // The tank is moved out of the line of fire so the next shot reaches the helicopter
        // instead.
        tank.transform.position = new Vector3(50, 1, 50);
        helic.transform.position = new Vector3(0, 1, 6);
        Run("FPSController Fire", "wait 0.4");
        Assert.True(helic.GetComponent<Rigidbody>().useGravity);
        Assert.False(helic.GetComponent<helicmove>().enabled || F("HelicGun").GetComponent<helicfire>().enabled);
        Assert.NotNull(helic.transform.FindChild("Fx_fire(Clone)"));
    }

    [Fact]
    public void ShopSellsOnlyWhatTheMoneyBuysAndSavesMagazines()
    {
        var shop = F("Shop").GetComponent<Shop>();
        var pc = F("FPSController").GetComponent<PlayerController>();
        pc.money = 120;
        // 120 money is too little for slot 3: money and that slot's magazines stay unchanged, its
        // label turns reddish, and the affordable slot 2 stays white.
        Run("GameController SwitchIntro false", "Shop Open", "Shop Buy 3");
        Assert.Equal(new[] { 120, 3 }, new[] { shop.money, shop.mags[3] });
        Assert.Equal(new Color(0.75f, 0.25f, 0.25f), shop.btnTxt[3].color);
        Assert.Equal(Color.white, shop.btnTxt[2].color);
        Weapon w = Wc.weapons[1];
        w.bulletsInMag = 5;
        w.canFire = false;
        // Slot 1 costs 50 (120 to 70). It adds a magazine to weapon 1 and refills the partly used
        // magazine from 5 to 30, which also turns firing back on.
        Run("Shop Buy 1", "Shop SaveShopPrefs", "wait 0.3");
        Assert.Equal(new[] { 70, 70, 4, 30 }, new[] { shop.money, pc.money, w.bulletsMag, w.bulletsInMag });
        Assert.True(w.canFire);
        // Preference keys are one higher than the slot index: slot 1 saves as w2, and w7 loads
        // into slot 6.
        Assert.Equal(4, PlayerPrefs.GetInt("w2"));
        Assert.Equal("30/120", pc.wtxt[1].text);
        PlayerPrefs.SetInt("w7", 9);
        Run("Shop GetShopPrefs");
        Assert.Equal(9, shop.mags[6]);
    }

    [Fact]
    public void CoinsBobSpinAndPayForAWeaponWhenWalkedInto()
    {
        Run("GameController SwitchIntro false", "wait 0.5");
        Transform coin2 = F("Coin2").transform;
        // After 0.5 s the coin keeps a fixed tilt and floats between 1.1 and 1.125 in height.
        Assert.Equal(new Vector3(90, 0, 75), coin2.rotation.eulerAngles);
        Assert.InRange(coin2.position.y, 1.1f, 1.125f);
        // Walking backwards for 1.2 s picks up Coin1, paying 25 and logging its sound.
        Run("axis Vertical -1", "wait 1.2");
        Assert.Null(F("Coin1"));
        Assert.Equal(25, F("FPSController").GetComponent<PlayerController>().money);
        Assert.Contains("Sound: sndCoin", Output.ToString());
        Run("wait 1.2", "axis Vertical 0", "Shop Open", "Shop Buy 1");
        var shop = F("Shop").GetComponent<Shop>();
        // Slot 1 costs 50, so ending at zero money means the extra walk collected a second 25.
        Assert.Equal(new[] { 0, 0, 4 }, new[] { shop.money, F("FPSController").GetComponent<PlayerController>().money, shop.mags[1] });
    }

    [Fact]
    public void HealthPackHealsUpTo1000WhenNear()
    {
        Transform pack = F("HealthPack").transform;
        // The copy is made before the original pack is used up and destroyed.
        GameObject copy = Object.Instantiate(pack.gameObject);
        Me.health = 500;
        Host.Run(0.2f);
        pack.position = new Vector3(0, 1, 0.5f);
        // Half a unit from the player, the pack adds 100 health (500 to 600) and is then
        // destroyed.
        Host.Run(0.2f);
        Assert.Equal(600, Me.health);
        Assert.Contains("Sound: sndHealthPack", Output.ToString());
        Assert.Null(F("HealthPack"));
        copy.transform.position = pack.position;
        // 950 plus 100 is capped at 1000.
        Me.health = 950;
        Host.Run(0.2f);
        Assert.Equal(1000, Me.health);
    }

    [Fact]
    public void StickMovesAndTurnsOnTheGroundEvenAfterLongFallsJumpLiftsWaterSlows()
    {
        Transform root = F("AnimatedCharacterTopDownCubeIslandSurvival").transform;
        var anim = root.GetComponent<Animator>();
        // One second of full horizontal input moves about 2.5 units along x, turns the character
        // to 90 degrees and sets Speed_f to 1.
        Run("GameController SwitchIntro false", "axis Horizontal 1", "wait 1");
        Assert.InRange(root.position.x, 2.4f, 2.6f);
        Assert.InRange(root.position.y, 1f, 1.01f);
        Assert.Equal(90, root.rotation.eulerAngles.y, 2);
        Assert.Equal(1f, anim.values["Speed_f"]);
        // The jump rises above 2 by 0.3 s, reaches 3.3 to 3.4 by 0.8 s and is back on the ground
        // by 2.3 s.
        Run("axis Horizontal 0", "AnimatedCharacterTopDownCubeIslandSurvival jump", "wait 0.3");
        Assert.True(root.position.y > 2);
        Run("wait 0.5");
        Assert.InRange(root.position.y, 3.3f, 3.4f);
        Run("wait 1.5");
        Assert.InRange(root.position.y, 1f, 1.01f);
        root.position = new Vector3(12, 1, 12);
        // At (12, 1, 12) Speed_f drops to 0.09 under full input, then returns to 1 back at the
        // origin.
        Run("axis Vertical 1", "wait 0.1");
        Assert.Equal(0.09f, (float)anim.values["Speed_f"], 3);
        root.position = new Vector3(0, 1, 0);
        Run("wait 0.1");
        Assert.Equal(1f, anim.values["Speed_f"]);
        // 62 seconds with the bots off must still leave the character standing on the ground.
        Run("axis Vertical 0", "Bot1 SetActive false", "Bot2 SetActive false", "wait 62");
        Assert.InRange(root.position.y, 1f, 1.01f);
    }

    [Fact]
    public void LongTouchesPrintTheirSwipeShortOnesNothing()
    {
        // The first drag goes up by 500 pixels. The second goes 800 to the left and 100 down, so
        // the horizontal move dominates.
        Run("touch Began 100 100", "touch Ended 100 600", "wait 0.02", "touch Began 900 500", "touch Ended 100 400", "wait 0.02");
        Assert.Contains("Up Swipe\nLeft Swipe", Output.ToString().Replace("\r", ""));
        Run("touch Began 500 500", "touch Ended 700 300", "wait 0.02");
        // Only the text after the earlier Left Swipe is searched, so the 200 by 200 drag must
        // print no swipe of its own.
        Assert.DoesNotContain("Swipe", Output.ToString().Split("Left Swipe")[1]);
    }

    [Fact]
    public void SkyFollowsTheCameraAndSwitchesOffWithoutSky()
    {
        F("AnimatedCharacterTopDownCubeIslandSurvival").transform.position = new Vector3(5, 1, 5);
        Host.Frame();
        Assert.Equal(F("SkyCamera").transform.position, F("Sky").transform.position);
        // A SkyCamera created without a sky reference must disable itself and log an error.
        var cam = new GameObject("Cam").AddComponent<SkyCamera>();
        Host.Frame();
        Assert.False(cam.enabled);
        Assert.Contains("Error: Sky instance reference not set", Output.ToString());
    }

    [Fact]
    public void AmbientPlaysOneClipASecondAfterStart()
    {
        // No ambient clip may sound by 0.9 s, and one of the two clips must have sounded by 1.1 s.
        Run("GameController SwitchIntro false", "wait 0.9");
        Assert.DoesNotContain("Sound: Ambient", Output.ToString());
        Run("wait 0.2");
        Assert.Matches("Sound: Ambient \\((Birds|Wind)\\)", Output.ToString());
    }

    [Fact]
    public void SetActiveSwitchesPlayerAndBots()
    {
        Run("FPSController SetActive false", "Bot1 SetActive false");
        var bot = F("Bot1").GetComponent<ShootingBotController>();
        Assert.False(bot.isActive || F("FPSController").GetComponent<PlayerController>().isActive);
        Run("Bot1 SetActive true", "Tutor SetActive true");
        Assert.True(bot.isActive && F("Bot1").activeSelf && Gc.tutor.activeSelf);
    }

    [Fact]
    public void BotBulletsExplodeOnceOnThePlayerAndOnTanksLeavingThemKinematic()
    {
        GameObject bullet = F("Bot1").GetComponent<WeaponController>().weapons[0].bullet;
        // A bot bullet is fired forward from behind the tank; it must explode on the tank and
        // leave it kinematic.
        Object.Instantiate(bullet, new Vector3(3, 1, 13), Quaternion.identity).GetComponent<Rigidbody>().velocity = Vector3.forward * 20;
        Run("GameController SwitchIntro false", "Bot1 SetActive false", "Bot2 SetActive false", "wait 0.2");
        Assert.NotNull(F("Explosion(Clone)"));
        Assert.True(F("Tank").GetComponent<Rigidbody>().isKinematic);
        // A second bullet is fired back toward the player from 3.05 units. Exactly two explosions
        // in total and 40 to 50 damage show each bullet exploded only once.
        Object.Instantiate(bullet, new Vector3(0, 1, 3.05f), Quaternion.identity).GetComponent<Rigidbody>().velocity = Vector3.forward * -20;
        Run("wait 0.2");
        Assert.Equal(2, Host.Objects.Count(o => o.name == "Explosion(Clone)"));
        Assert.InRange(Me.health, 10000 - 50, 10000 - 40);
    }
}
