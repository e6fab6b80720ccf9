/*
 * Drives one zombie. It walks by navmesh toward the player's starting position. On arrival it
 * starts an attack animation and a damage loop that hurts the player every 1.3 seconds, one zombie
 * at a time through a shared lock. Player shots call canAzalt. The last hit scores a point, leaves
 * a gender-specific corpse and removes the zombie two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;


// canavarin hareket etmesinden sorumlu
public class ZombiKontrol : MonoBehaviour
{
    public Cinsiyet cinsiyet;
    NavMeshAgent navMeshAgent;
    public GameObject vurucu;
    Animator thisAnimator;
    VurucuCan canKontrol;
    /// <summary>
    /// Three shots kill: 3, 2, 1, then 0 scores and spawns the corpse.
    /// </summary>
    public int can = 3;
    AudioSource sesZombi;
    AudioSource sesYara;
    public GameObject kanFiskir;
    public GameObject olenZombiE;
    public GameObject olenZombiK;
    /// <summary>
    /// Static, so every zombie shares it and only one deals damage at any moment.
    /// </summary>
    public static bool zararVerKilit = false;
    bool isOldu;

    void Awake()
    {
        // An object named vurucu must exist, since its VurucuCan is read below.
        vurucu = GameObject.Find("vurucu");
        kanFiskir = GameObject.Find("kanFiskir");
        navMeshAgent = GetComponent<NavMeshAgent>();
        thisAnimator = GetComponent<Animator>();
        canKontrol = vurucu.GetComponent<VurucuCan>();

        AudioSource[] sesler;
        sesler = GetComponentsInChildren<AudioSource>();
        // Needs at least two child audio sources: the first is the attack sound, the second the
        // hurt sound.
        sesZombi = sesler[0];
        sesYara = sesler[1];

    }
    void Start()
    {
        if (cinsiyet == Cinsiyet.erkek)
        {
            // The destination is set once, to where the player stands at this moment, and is not
            // updated later.
            navMeshAgent.destination = vurucu.transform.position;
        }
        else
        {
            navMeshAgent.destination = vurucu.transform.position;
        }
    }
    public void canAzalt()
    {
        sesYara.Play();
        can--;
        if (can == 0)
        {
            OyunYonetici.ThisInstance.puanArttir();
            if (cinsiyet == Cinsiyet.erkek)
            {
                GameObject olen = Instantiate(olenZombiE, transform.position, transform.rotation);
                StartCoroutine(destroyOlen(olen));

                isOldu = true;
                // The zombie is moved far away rather than destroyed at once, so its destroyOlen
                // coroutine keeps running; isOldu, set first, ends its damage loop.
                transform.position = new Vector3(-100, -100, -100);
            }
            else
            {
                GameObject olen = Instantiate(olenZombiK, transform.position, transform.rotation);
                isOldu = true;

                StartCoroutine(destroyOlen(olen));
                transform.position = new Vector3(-100, -100, -100);
            }

        }
    }

    IEnumerator destroyOlen(GameObject olen)
    {
        yield return new WaitForSeconds(2);
        Destroy(olen);
        // Destroying this object also stops any of its coroutines still running.
        Destroy(this.gameObject);
    }

    void Update()
    {
        if (navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance)
        {
            if (!navMeshAgent.isStopped)
                navMeshAgent.Stop();

            // The isSaldir flag doubles as a guard, so the damage loop is started only once per
            // zombie.
            if (!thisAnimator.GetBool("isSaldir"))
            {
                sesZombi.Play();
                thisAnimator.SetBool("isSaldir", true);
                StartCoroutine(zararVer());
            }

        }
        transform.LookAt(vurucu.transform);
    }
    public IEnumerator zararVer()
    {
        // Each pass waits for the lock, deals damage and then repeats itself 1.3 s later; it ends
        // when this zombie is dead.
        while (zararVerKilit)
            yield return null;
        if (!isOldu)
        {
            zararVerKilit = true;
            canKontrol.zarar();
            yield return new WaitForSeconds(1.3f);
            zararVerKilit = false;
            StartCoroutine(zararVer());
        }

    }

    public enum Cinsiyet { kadin, erkek }

}
