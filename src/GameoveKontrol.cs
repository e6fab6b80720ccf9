/*
 * Saves the last game's score as the best if it beats the stored one, shows both, and can reload
 * the game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameoveKontrol : MonoBehaviour
{

    public Text txtPuan;
    public Text txtBestPuan;
    public GameObject loadingEkran;

    // Use this for initialization
    void Start()
    {
        int puan = OyunYonetici.puan;

        // GetInt returns 0 when nothing is saved, so the first positive score always becomes the
        // best.
        if (puan > PlayerPrefs.GetInt(OyunYonetici.KEY_BEST_PUAN))
        {
            PlayerPrefs.SetInt(OyunYonetici.KEY_BEST_PUAN, puan);
        }
        int bestPuan = PlayerPrefs.GetInt(OyunYonetici.KEY_BEST_PUAN);

        txtPuan.text = "score : " + puan.ToString();
        txtBestPuan.text = "best score : " + bestPuan.ToString();
    }

    public void playAgain()
    {
        loadingEkran.SetActive( true);
        SceneManager.LoadScene("OyunSahne");
    }
}
