// The start: does the engine host's part. It composes the three screens from the classes of src/ and
// drives frames, touches and button taps from typed commands, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds simulated per frame, so 50 frames make one second; every command advances time only
    /// in whole frames of this length.
    /// </summary>
    const float Kare = 0.02f;

    // The current screen's buttons, by the name of the method each one taps.
    public static Dictionary<string, Action> dugmeler = new();

    static void Main()
    {
        Kur();
        Console.WriteLine(Ekran());
        // ReadLine gives null at the end of input, which ends the loop and the program.
        for (string satir; (satir = Console.ReadLine()) != null;)
            Console.WriteLine(Komut(satir));
    }

    public static void Kur()
    {
        // With the invariant culture, float.TryParse accepts '.' decimals and the printed vectors
        // use '.', whatever the machine's locale is.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // LoadScene destroys every live object, then runs the builder registered under the name.
        SceneManager.scenes = new() { ["Anasayfa"] = Anasayfa, ["OyunSahne"] = OyunSahne, ["GameOver"] = GameOver };
        SceneManager.LoadScene("Anasayfa");
        // One frame, so that the menu's scripts get Start and a first Update before the first
        // screen is printed.
        Engine.Frame(Kare);
    }

    public static string Komut(string satir)
    {
        // Empty entries are dropped, so extra spaces between words do no harm.
        string[] s = satir.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A single word is a button only if the current screen registered it; any other single
        // word falls through to the error.
        if (s.Length == 1 && dugmeler.TryGetValue(s[0], out Action dugme))
        {
            dugme();
            Engine.Frame(Kare);
        }
        else if (s.Length == 3 && s[0] == "drag" && float.TryParse(s[1], out float dx) && float.TryParse(s[2], out float dy))
        {
            // The touch lasts exactly one frame: it is set before that frame and cleared after it,
            // so scripts see each drag once.
            Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new(dx, dy) } };
            Engine.Frame(Kare);
            Input.touches = new Touch[0];
        }
        else if (s.Length == 2 && s[0] == "wait" && float.TryParse(s[1], out float saniye) && saniye >= 0)
        {
            // Seconds are rounded to whole frames: "wait 3.5" runs 175 frames, while "wait 0.01"
            // gives 0.5, which Math.Round takes to the even 0, so it runs none.
            for (int i = (int)Math.Round(saniye / Kare); i > 0; i--)
                Engine.Frame(Kare);
        }
        else
        {
            // Nothing ran, so no screen is printed.
            return "unknown command or bad number: " + satir;
        }
        return Ekran();
    }

    /// <summary>
    /// Lists active live objects in creation order, with position and Euler angles, the quoted text
    /// of a Text and the width of an Image; hidden objects and prefabs that were never instantiated
    /// are left out.
    /// </summary>
    public static string Ekran() => "[" + SceneManager.GetActiveScene().name + "]" + string.Concat(Engine.objects.Where(o => o.activeSelf).Select(o =>
        "\n  " + o.name + " " + o.transform.position + " " + o.transform.eulerAngles
        + (o.GetComponent<Text>() is Text t ? " \"" + t.text + "\"" : "")
        + (o.GetComponent<Image>() is Image i ? " width " + i.rectTransform.sizeDelta.x : "")));

    /// <summary>
    /// The GameObject is live from its constructor, so AddComponent sends Awake at once.
    /// </summary>
    static T Yeni<T>(string ad) where T : Component, new() => new GameObject(ad).AddComponent<T>();

    static GameObject Gizli(string ad)
    {
        var o = new GameObject(ad);
        // Engine.Live and GameObject.Find skip inactive objects, and Ekran omits them, so they get
        // no Start or Update until shown.
        o.SetActive(false);
        return o;
    }

    // A prefab is not live until it is instantiated.
    static GameObject Prefab(string ad)
    {
        var o = new GameObject(ad);
        // Once the object is out of Engine.objects, later AddComponent calls send no Awake and
        // frames skip it; Object.Instantiate copies its public fields and sends Awake to the copy
        // instead.
        Engine.objects.Remove(o);
        return o;
    }

    static void Anasayfa()
    {
        // Each builder clears the buttons first, so only taps of the loaded screen work.
        dugmeler.Clear();
        var anasayfa = Yeni<AnasayfaKontrol>("AnasayfaKontrol");
        anasayfa.txtPuan = Yeni<Text>("txtPuan");
        anasayfa.loadingImage = Gizli("loadingImage");
        dugmeler["oyna"] = anasayfa.oyna;
    }

    static void OyunSahne()
    {
        dugmeler.Clear();
        var vurucu = new GameObject("vurucu");
        var can = vurucu.AddComponent<VurucuCan>();
        can.imgCan = Yeni<Image>("imgCan");
        // The bar starts as wide as the starting health.
        can.imgCan.rectTransform.sizeDelta = new(can.can, 20);
        can.zararAnimator = can.imgCan.gameObject.AddComponent<Animator>();
        vurucu.AddComponent<Animator>();
        var kontrol = vurucu.AddComponent<VurucuKontrol>();
        kontrol.sesAtes = vurucu.AddComponent<AudioSource>();
        // No child hierarchy: the shot goes where DonusKontrol turns the player.
        kontrol.hedef = vurucu.AddComponent<DonusKontrol>().transform;
        kontrol.kanFiskir = Gizli("kanFiskir");
        kontrol.kameraAnimator = Yeni<Animator>("kamera");
        kontrol.vurucuBeden1 = new GameObject("vurucuBeden1");
        kontrol.vurucuBeden2 = new GameObject("vurucuBeden2");
        // Read while the player is still at the origin, so the origin is where it stays pinned.
        vurucu.AddComponent<SabitKonum>().sabitKonum = vurucu.transform.position;
        dugmeler["vur"] = kontrol.vur;

        var yonetici = Yeni<OyunYonetici>("OyunYonetici");
        yonetici.txtPuan = Yeni<Text>("txtPuan");
        yonetici.txtPuan.text = "0";
        yonetici.noktaErkek = new GameObject("noktaErkek").transform;
        // The two spawn points sit 8 units ahead of the player, 4 units apart.
        yonetici.noktaErkek.position = new(0, 0, 8);
        yonetici.noktaKadin = new GameObject("noktaKadin").transform;
        yonetici.noktaKadin.position = new(4, 0, 8);
        yonetici.zombiErkekPrefab = Zombi("zombiErkek", ZombiKontrol.Cinsiyet.erkek);
        yonetici.zombiKadinPrefab = Zombi("zombiKadin", ZombiKontrol.Cinsiyet.kadin);
    }

    static GameObject Zombi(string ad, ZombiKontrol.Cinsiyet cinsiyet)
    {
        GameObject zombi = Prefab(ad);
        zombi.tag = "zombi";
        // A zombie stops 1.5 units short of its destination and walks 1 unit a second, instead of
        // the stub's default of 3.5.
        zombi.AddComponent<NavMeshAgent>().stoppingDistance = 1.5f;
        zombi.GetComponent<NavMeshAgent>().speed = 1;
        zombi.AddComponent<Animator>();
        // Two sources: GetComponent returns the first one added, so their order decides which one
        // a lookup by type gets.
        zombi.AddComponent<AudioSource>();
        zombi.AddComponent<AudioSource>();
        // The default radius of 0.5 makes the zombie a target for Physics.Raycast.
        zombi.AddComponent<Collider>();
        var kontrol = zombi.AddComponent<ZombiKontrol>();
        kontrol.cinsiyet = cinsiyet;
        // The corpses are prefabs kept out of the live objects as well; their references are
        // copied into each zombie clone.
        kontrol.olenZombiE = Prefab("olenZombiE");
        kontrol.olenZombiK = Prefab("olenZombiK");
        return zombi;
    }

    static void GameOver()
    {
        dugmeler.Clear();
        var gameOver = Yeni<GameoveKontrol>("GameoveKontrol");
        gameOver.txtPuan = Yeni<Text>("txtPuan");
        gameOver.txtBestPuan = Yeni<Text>("txtBestPuan");
        gameOver.loadingEkran = Gizli("loadingEkran");
        gameOver.gameObject.AddComponent<ReklamKontrol>();
        dugmeler["playAgain"] = gameOver.playAgain;
    }
}
