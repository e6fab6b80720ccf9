/*
 * Each test drives Program.Komut as typed commands would, then checks the printed screen or the
 * live objects, so every timing is a count of 0.02-second frames. Engine.objects,
 * Program.dugmeler, PlayerPrefs.path and the game's static fields are shared by all tests. The
 * constructor gives each test a new prefs file and rebuilds the menu, which destroys whatever the
 * previous test left. This sharing holds up because xUnit runs the tests of one class one after
 * another.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

// Plays the game through the start's screens and commands, with new PlayerPrefs for each test.
public class GameTests
{
    public GameTests()
    {
        // The file does not exist yet, so every saved value starts at its default.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        // Loading the menu destroys the previous test's objects and replaces its buttons.
        Program.Kur();
    }

    static string Ekran => Program.Ekran();
    static ZombiKontrol[] Zombiler => Engine.Live<ZombiKontrol>().ToArray();
    /// <summary>
    /// First throws if no object has the name; unlike GameObject.Find, it also finds inactive
    /// objects.
    /// </summary>
    static GameObject Nesne(string ad) => Engine.objects.First(o => o.name == ad);
    static VurucuCan Can => Nesne("vurucu").GetComponent<VurucuCan>();

    /// <summary>
    /// The screens the commands return are discarded; assertions read Ekran or the objects.
    /// </summary>
    static void Komutlar(params string[] komutlar) => Array.ForEach(komutlar, k => Program.Komut(k));

    /// <summary>
    /// Skips play by setting the score directly; the one frame lets the game-over scripts start.
    /// </summary>
    static void GameOverGoster(int puan)
    {
        OyunYonetici.puan = puan;
        SceneManager.LoadScene("GameOver");
        Komutlar("wait 0.02");
    }

    // Kills the first zombie with four shots, then lets the zombies kill the player.
    static void PuanlaVeOl()
    {
        Komutlar("oyna", "vur", "vur", "vur", "vur");
        // Polls in 0.1-second steps of five frames until the game-over screen shows.
        while (!Ekran.Contains("best score"))
            Komutlar("wait 0.1");
    }

    [Fact]
    public void MenuShowsTheBestScoreSavedByGameOverAfterARestart()
    {
        Assert.Contains("\"BEST SCORE : 0\"", Ekran);
        GameOverGoster(7);
        // A second Kur acts as a restart: the prefs path is unchanged, so the saved best score is
        // read back.
        Program.Kur();
        Assert.Contains("\"BEST SCORE : 7\"", Ekran);
    }

    [Fact]
    public void PlayShowsLoadingAndLoadsTheGame()
    {
        // Taken before the tap, because loading the game destroys the object and Nesne could no
        // longer find it.
        GameObject loading = Nesne("loadingImage");
        Komutlar("oyna");
        Assert.True(loading.activeSelf);
        Assert.StartsWith("[OyunSahne]", Ekran);
    }

    [Fact]
    public void ZombiesComeEvery3_5SecondsAlternatingWithHealthRisingEveryFifth()
    {
        // A leftover score shows that starting a game resets it.
        OyunYonetici.puan = 9;
        Komutlar("oyna");
        Assert.Equal(0, OyunYonetici.puan);
        Assert.Contains("zombiErkek(Clone) (0, 0, 8)", Ekran);
        Komutlar("wait 3.5");
        Assert.Contains("zombiKadin(Clone) (4, 0, 8)", Ekran);
        Komutlar("wait 14.1");
        // 3.5 + 14.1 = 17.6 seconds of frames passes the spawns at 3.5-second steps up to 17.5,
        // giving six zombies, each printed as health plus the first letter of its sex.
        Assert.Equal("4e 4k 4e 4k 4e 5k", string.Join(" ", Zombiler.Select(z => z.can + z.cinsiyet.ToString()[..1])));
    }

    [Fact]
    public void DragTurnsTheLargerAxisOnlyWithPitchHeldAtBothLimits()
    {
        Komutlar("oyna", "drag 30 10", "drag 5 -20", "wait 1");
        // The larger axis alone turns the player: (30, 10) adds 3 to yaw and (5, -20) adds 2 to
        // pitch; the wait shows no drift.
        Assert.Equal(new Vector3(2, 3, 0), Nesne("vurucu").transform.eulerAngles);
        Komutlar("drag 0 500");
        // 323.5 is -36.5 wrapped into 0..360 by Quaternion.
        Assert.Equal(323.5f, Nesne("vurucu").transform.eulerAngles.x, 3);
        Komutlar("drag 0 -1000");
        Assert.Equal(40f, Nesne("vurucu").transform.eulerAngles.x, 3);
    }

    [Fact]
    public void ShotHitsTheZombieInSightAndAMissDoesNothingMore()
    {
        Komutlar("oyna", "vur");
        AudioSource ses = Nesne("vurucu").GetComponent<AudioSource>();
        GameObject kan = Nesne("kanFiskir");
        Assert.Equal((1, "ates", true, 3), (ses.played, ses.GetComponent<Animator>().triggers[0], kan.activeSelf, Zombiler[0].can));
        // The blood sits where the ray met the collider sphere, about its 0.5 radius from the
        // zombie's center.
        Assert.InRange((Zombiler[0].transform.position - kan.transform.position).magnitude, 0.45f, 0.55f);
        // Turning 50 degrees of yaw aims the shot away, so the sound plays but the health stays 3.
        Komutlar("wait 0.4", "drag 500 0", "vur");
        Assert.Equal((2, 3, false), (ses.played, Zombiler[0].can, kan.activeSelf));
    }

    [Fact]
    public void KilledZombieScoresAndLeavesACorpseFor2Seconds()
    {
        Komutlar("oyna", "vur", "vur", "vur");
        ZombiKontrol zombi = Zombiler[0];
        Vector3 yer = zombi.transform.position;
        Komutlar("vur");
        Assert.Equal((4, yer), (zombi.GetComponentsInChildren<AudioSource>()[1].played, Nesne("olenZombiE(Clone)").transform.position));
        Assert.Contains("txtPuan (0, 0, 0) (0, 0, 0) \"1\"", Ekran);
        // The dead zombie has been moved far below the ground rather than destroyed at once.
        Assert.True(zombi.transform.position.y < -90);
        Komutlar("wait 2");
        // After two seconds, still before the second spawn at 3.5, no clone of any kind remains.
        Assert.DoesNotContain("(Clone)", Ekran);
    }

    [Fact]
    public void ZombieWalksUpRoarsOnceAndHurtsEvery1_3SecondsInOneDamageLoopAtATime()
    {
        Komutlar("oyna");
        ZombiKontrol zombi = Zombiler[0];
        // The zombie walks from 8 units away down to 1.5 at one unit a second, about 6.5 seconds.
        while (Can.can == 200)
            Komutlar("wait 0.1");
        Assert.True(zombi.GetComponent<NavMeshAgent>().isStopped && zombi.GetComponent<Animator>().GetBool("isSaldir"));
        // Facing the player at the origin from +z gives a yaw of atan2(0, -8), which is 180
        // degrees.
        Assert.Equal(180f, zombi.transform.eulerAngles.y, 3);
        Komutlar("wait 1.3");
        // 200 - 160 is two hits of 20: one on arrival and one 1.3 seconds later.
        Assert.Equal((160, 1), (Can.can, zombi.GetComponent<AudioSource>().played));
        Komutlar("wait 3.6");
        Assert.True(Zombiler[1].GetComponent<Animator>().GetBool("isSaldir"));
        int once = Can.can;
        Komutlar("wait 2.6", "vur", "vur", "vur", "vur", "wait 2.6");
        // 80 is four hits of 20, as many as one 1.3-second loop gives in 5.2 seconds, even though
        // a second zombie attacks too.
        Assert.Equal(once - 80, Can.can);
    }

    [Fact]
    public void TenthHitKillsThePlayerWhoNeitherTurnsNorShootsAndGameOverFollows1_5SecondsLater()
    {
        Komutlar("oyna");
        VurucuCan can = Can;
        while (can.can > 0)
            Komutlar("wait 0.1");
        Assert.Contains("width 0", Ekran);
        Assert.DoesNotContain("vurucuBeden", Ekran);
        // Ten hurt triggers at 20 each account for the full 200 health.
        Assert.True(can.zararAnimator.triggers.Count == 10 && Nesne("kamera").GetComponent<Animator>().GetBool("isOlu"));
        Komutlar("drag 100 0", "vur");
        Assert.Equal((Vector3.zero, 0), (Nesne("vurucu").transform.eulerAngles, Nesne("vurucu").GetComponent<AudioSource>().played));
        // Counting from the death frame, 0 to 0.08 s left in the last poll, plus the drag and shot
        // frames, plus 1.36 s gives 1.40 to 1.48 s, just short of 1.5; the next 0.1 s passes it.
        Komutlar("wait 1.36");
        Assert.StartsWith("[OyunSahne]", Ekran);
        Komutlar("wait 0.1");
        Assert.StartsWith("[GameOver]", Ekran);
    }

    [Fact]
    public void GameOverSavesANewRecordFirstAndKeepsAHigherBest()
    {
        PuanlaVeOl();
        Assert.Contains("\"score : 1\"", Ekran);
        Assert.Contains("\"best score : 1\"", Ekran);
        // A later game over with 0 points leaves the saved best at 1.
        GameOverGoster(0);
        Assert.Contains("\"best score : 1\"", Ekran);
    }

    [Fact]
    public void PlayAgainStartsAFreshGameAfterTheInterstitial()
    {
        var cikti = new StringWriter();
        // Captures the line that the ad prints when shown.
        Console.SetOut(cikti);
        PuanlaVeOl();
        GameObject loading = Nesne("loadingEkran");
        Assert.Equal("", cikti.ToString());
        Komutlar("playAgain");
        Assert.Contains("interstitial ad shown", cikti.ToString());
        Assert.True(loading.activeSelf);
        Assert.Contains("txtPuan (0, 0, 0) (0, 0, 0) \"0\"", Ekran);
        // The static score and death flag are reset along with the player's health.
        Assert.Equal((0, false, 200), (OyunYonetici.puan, VurucuKontrol.isOlu, Can.can));
    }

    [Fact]
    public void PlayerIsPinnedToItsPlace()
    {
        Komutlar("oyna");
        Nesne("vurucu").transform.position = new Vector3(3, 1, 2);
        // One frame is enough to move the player back to the origin.
        Komutlar("wait 0.02");
        Assert.Equal(Vector3.zero, Nesne("vurucu").transform.position);
    }
}
