/*
 * Runs a round: it resets the static score and spawns a zombie every 3.5 seconds, alternating two
 * prefabs and spawn points. Health rises every fifth spawn. The static instance and score let
 * other code award points and read the final score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OyunYonetici : MonoBehaviour {

    public GameObject zombiErkekPrefab;
    public GameObject zombiKadinPrefab;

    public Transform noktaErkek;
    public Transform noktaKadin;

    public int zombiSayi;
    /// <summary>
    /// Static so the game-over screen can read it after the scene changes.
    /// </summary>
    public static int puan;

    public Text txtPuan;

    public static OyunYonetici ThisInstance;
    public int zombiCan = 3;

    public static string KEY_BEST_PUAN = "KEY_BEST_PUAN";

    // Use this for initialization
    void Start () {

        ThisInstance = this;
        StartCoroutine(zombiUret());

        puan = 0;
        // The zombies' shared damage lock is freed once a game, so one damage loop runs at a time.
        ZombiKontrol.zararVerKilit = false;

	}

    public void puanArttir()
    {
        puan++;
        txtPuan.text = puan.ToString();
    }

    public IEnumerator zombiUret()
    {

        // With zombiSayi 0 and zombiCan 3, spawns 0 to 4 get health 4, spawns 5 to 9 get 5, and so
        // on.
        if (zombiSayi % 5 == 0)
        {
            zombiCan++;
        }

        GameObject zombi = null;
        // Even counts spawn the male prefab, odd counts the female.
        if (zombiSayi % 2 == 0)
        {
            zombi = Instantiate(zombiErkekPrefab, noktaErkek.position, noktaErkek.rotation);
        }
        else
        {
            zombi = Instantiate(zombiKadinPrefab, noktaKadin.position, noktaKadin.rotation);
        }
        zombi.GetComponent<ZombiKontrol>().can = zombiCan;
        zombiSayi++;
        yield return new WaitForSeconds(3.5f);

        // Restarts itself after the wait, so spawning goes on until this object is disabled or
        // destroyed.
        StartCoroutine(zombiUret());



    }

  

}
