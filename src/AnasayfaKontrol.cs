/*
 * Shows the saved best score on start, and when play is pressed, turns on a loading image and then
 * loads the game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AnasayfaKontrol : MonoBehaviour
{
    public Text txtPuan;
    public GameObject loadingImage;

    // Use this for initialization
    void Start()
    {
        puanYukle();
    }

    void puanYukle()
    {
        // Falls back to 0 when no best score has been saved yet.
        int bestPuan = PlayerPrefs.GetInt(OyunYonetici.KEY_BEST_PUAN, 0);

        txtPuan.text = "BEST SCORE : " + bestPuan.ToString();

    }

    public void oyna()
    {
        loadingImage.SetActive(true);
        SceneManager.LoadScene("OyunSahne");

    }



}
