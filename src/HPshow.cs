/*
 * Draws a floating health bar above the object for 1.5 seconds after each hit that leaves HP above
 * zero. hit restarts a timer that holds bloodPlayDO true, and meanwhile OnGUI draws a full black
 * bar with a red part scaled by HP over HPAll.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HPshow : MonoBehaviour {
    [HideInInspector]
    public float HP = 100;
    private float HPAll;

    private bool bloodPlayDO;
    private GameObject cameraOBJ;

    public Texture2D blood_red;
    public Texture2D blood_black;

	// Use this for initialization
	void Start () {
        cameraOBJ = GameObject.FindGameObjectWithTag("camera");
        StartCoroutine(waitHP());
	}

    IEnumerator waitHP()
    {
        // The short wait lets a script that sets HP in its own Start run first, as playerControl
        // does, so HPAll holds full health.
        yield return new WaitForSeconds(0.1f);
        HPAll = HP;
    }

    public void hit(float HPdown)
    {
        HP -= HPdown;
        if (HP > 0)
        {

            bloodPlayDO = true;
            StopCoroutine("waitBloodPlay");
            StartCoroutine("waitBloodPlay");
        }
    }
    IEnumerator waitBloodPlay() {
        yield return new WaitForSeconds(1.5f);
        bloodPlayDO = false;
    }

    void OnGUI()
    {
        
        if (bloodPlayDO)
        {
            Vector3 worldPos = new Vector3(this.transform.position.x, this.transform.position.y + 0.8f, this.transform.position.z);
            Vector2 tmp = cameraOBJ.GetComponent<Camera>().WorldToScreenPoint(worldPos);

            tmp = new Vector2(tmp.x, Screen.height - tmp.y);
            // Bar width follows full health with a floor of 100, then scales to screen width.
            // HPAll 200 gives 50, which is raised to 100, so a 1280-wide screen shows a 100 by 10
            // pixel bar.
            float  size = HPAll / 4;
            if (size < 100) {
               size = 100;
            }
            float long1 = Screen.width * size / 1280;
            float ws = long1 / 10;
            if (HP < 0) {
                HP = 0;
            }
            float long2 = long1 * HP / HPAll;
            GUI.DrawTexture(new Rect(tmp.x - (long1 / 2), tmp.y - ws, long1, ws), blood_black);

            GUI.DrawTexture(new Rect(tmp.x - (long1 / 2), tmp.y - ws, long2, ws), blood_red);
            
        }

    }
}
