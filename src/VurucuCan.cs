/*
 * Holds player health, drawn as a bar image whose width equals the value; reaching zero calls the
 * player's death routine.
 */
using UnityEngine;
using UnityEngine.UI;

public class VurucuCan : MonoBehaviour
{
    public Image imgCan;
    public Animator zararAnimator;
    public int can = 200;
    public void zarar()
    {
        can -= 20;
        zararAnimator.SetTrigger("zararGor");
        imgCan.rectTransform.sizeDelta = new Vector2(can, imgCan.rectTransform.sizeDelta.y);
        // From the starting 200, the tenth hit lands exactly on zero.
        if (can == 0)
        {
            //Ölmüştür
            VurucuKontrol.ThisInstance.oldur();
        }
    }
}
