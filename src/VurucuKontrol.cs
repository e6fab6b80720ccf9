/*
 * Handles the player's shooting and death. vur casts a ray from hedef along its forward axis, and
 * a hit on a collider tagged "zombi" flashes the blood effect there and takes one life from that
 * zombie. oldur, reached through the static instance, hides both player bodies, switches the
 * camera animation and loads the GameOver scene 1.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class VurucuKontrol : MonoBehaviour
{
    public AudioSource sesAtes;

    private Animator ThisAnimator;
    public Transform hedef;
    public GameObject kanFiskir;
    public static VurucuKontrol ThisInstance;
    public Animator kameraAnimator;
    public GameObject vurucuBeden1;
    public GameObject vurucuBeden2;
    /// <summary>
    /// Static, so zombies and other scripts can check it without a reference.
    /// </summary>
    public static bool isOlu = false;


    void Awake()
    {
        ThisAnimator = GetComponent<Animator>();
        ThisInstance = this;
        // A static value outlives scene loads, so each new instance clears it.
        isOlu = false;
    }
    public IEnumerator kanFiskirt()
    {
        kanFiskir.SetActive(true);
        yield return new WaitForSeconds(0.4f);
        kanFiskir.SetActive(false);
    }
    public void oldur()
    {
        isOlu = true;
        vurucuBeden1.SetActive(false);
        vurucuBeden2.SetActive(false);
        kameraAnimator.SetBool("isOlu", true);
        StartCoroutine(gameOverSahne());
    }
    public IEnumerator gameOverSahne()
    {
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene("GameOver");
    }
    public void vur()
    {
        // After death the gun does nothing, not even sound or animation.
        if (isOlu)
            return;
        sesAtes.Play();
        ThisAnimator.SetTrigger("ates");
        RaycastHit hit;

        // The distance is unlimited, so only the first collider on the ray counts, whatever its
        // tag.
        if (Physics.Raycast(hedef.position, hedef.TransformDirection(Vector3.forward), out hit, Mathf.Infinity))
            if (hit.collider.gameObject.tag == "zombi")
            {
                // One shared blood object is moved to the hit and shown for 0.4 seconds.
                kanFiskir.transform.position = hit.point;
                StartCoroutine(kanFiskirt());
                hit.collider.gameObject.GetComponent<ZombiKontrol>().canAzalt();
            }

    }
}
