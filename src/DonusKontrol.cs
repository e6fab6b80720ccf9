/*
 * While the player is alive, single-finger touch drags turn this object, with vertical drags
 * changing pitch and horizontal drags changing yaw. After each drag, roll is zeroed and pitch is
 * clamped.
 */
using UnityEngine;

public class DonusKontrol : MonoBehaviour {

    /// <summary>
    /// Degrees of rotation per pixel of touch movement.
    /// </summary>
    float hiz = 0.1f;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if(VurucuKontrol.isOlu)
        {
            return;
        }

        if(Input.touchCount > 0)
        {
            Touch dokunma = Input.touches[0];

            if(dokunma.phase == TouchPhase.Moved)
            {
               
                // Only the larger drag axis is applied, so a diagonal drag turns on one axis per
                // frame. Dragging up gives a negative pitch.
                if(Mathf.Abs(dokunma.deltaPosition.y) > Mathf.Abs(dokunma.deltaPosition.x)){
                    this.transform.Rotate(-1 * dokunma.deltaPosition.y * hiz, 0, 0);
                }else{
                    this.transform.Rotate(0, dokunma.deltaPosition.x * hiz, 0);
                }


                Quaternion fixQ = transform.rotation;

                fixQ.eulerAngles = new Vector3(fixQ.eulerAngles.x, fixQ.eulerAngles.y, 0);


                // Euler x is reported in the range 0 to 360, so values above 270 are negative
                // pitches. Any below 323.5 (past -36.5 degrees) are set to 323.5.
                if (this.transform.localRotation.eulerAngles.x > 270f)
                {
                    if (this.transform.eulerAngles.x < 323.5)
                    {
                        fixQ.eulerAngles = new Vector3(323.5f, fixQ.eulerAngles.y, 0);
                    }


                }
                else
                {
                    // Positive pitch is capped at 40, so for example 45 becomes 40.
                    if (this.transform.eulerAngles.x > 40)
                    {
                        if (this.transform.localRotation.eulerAngles.x <= 270f){
                            fixQ.eulerAngles = new Vector3(40, fixQ.eulerAngles.y, 0);
                        }
                    }
                }

                this.transform.rotation = fixQ;

            }

        }

    }
}
