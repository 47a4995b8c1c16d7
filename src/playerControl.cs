/*
 * Controls the player. Start sets HP from the chosen body, spawns the equipped weapons onto
 * wqNode's hinge and, after a short delay, stops them from colliding with the player. Update drags
 * the object tagged Player by the offset between where a press and the current touch hit the touch
 * plane. HPdown passes damage to HPshow and gameManage, and gameOver sends level events through
 * UnityCallSDK, hides the player and spawns death effects. OnCollisionStay pushes the player back
 * inside the named edge walls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class playerControl : MonoBehaviour {
    [HideInInspector]
    public float HP;
    public float[] bodyHitPoints;
    public float mouseMove;

    public GameObject[] firstwq;
    public GameObject[] secondwq;
    public SpriteRenderer body;

    public Sprite[] bodyImage;

    private Transform player;
    private Camera cameraObj;
    private Vector2 posMouseDown;
    private Vector2 posMouseMove;
    private Vector3 playerPosTemp;
    private gameManage gm;
    public GameObject wqNode;
    private GameObject firstwqTemp;
    private GameObject secondwqTemp;
    public float smoothTime = 0.3f;
    private Vector3 velocity = Vector3.zero;

	// Use this for initialization
	void Start () {
        // The bodyUse preference indexes both bodyHitPoints and bodyImage, so both arrays must
        // cover every body index.
        HP = bodyHitPoints[PlayerPrefs.GetInt("bodyUse")];
        // Set here so that HPshow, which copies HP after 0.1 seconds, scales its bar to this
        // body's health.
        GetComponent<HPshow>().HP = HP;
        cameraObj = GameObject.FindGameObjectWithTag("camera").GetComponent<Camera>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        playerPosTemp = player.position;
        gm = GameObject.FindGameObjectWithTag("gameManage").GetComponent<gameManage>();
        firstwqTemp = Instantiate(firstwq[PlayerPrefs.GetInt("firstwqUse")], transform.position, transform.rotation);
        // The first weapon is turned 90 degrees about Y and hinged to wqNode's Rigidbody; its
        // sprite and collider children are moved directly under wqNode.
        firstwqTemp.transform.eulerAngles += new Vector3(0, 90, 0);
        firstwqTemp.transform.parent = wqNode.transform;
        firstwqTemp.GetComponentInChildren<HingeJoint>().connectedBody = wqNode.GetComponent<Rigidbody>();
        firstwqTemp.GetComponentInChildren<SpriteRenderer>().gameObject.transform.parent = wqNode.transform;
        // Weapon index 3 carries a BoxCollider; other indices are expected to carry a
        // SphereCollider.
        if (PlayerPrefs.GetInt("firstwqUse") != 3)
        {
            firstwqTemp.GetComponentInChildren<SphereCollider>().gameObject.transform.parent = wqNode.transform;
        }
        else {
            firstwqTemp.GetComponentInChildren<BoxCollider>().gameObject.transform.parent = wqNode.transform;
        }

        // A second weapon exists only when lockwq is positive and secondwqGet is set; the -1
        // default means none.
        if (PlayerPrefs.GetInt("lockwq") > 0 && PlayerPrefs.GetInt("secondwqGet" ,-1) >= 0)
        {

            secondwqTemp = Instantiate(secondwq[PlayerPrefs.GetInt("secondwqGet", -1)], transform.position, transform.rotation);
            // The second weapon is mirrored: it is turned -90 degrees, and the z of the hinge's
            // connected anchor and of the sprite is negated to place it on the other side.
            secondwqTemp.transform.eulerAngles += new Vector3(0, -90, 0);
            secondwqTemp.transform.parent = wqNode.transform;
            secondwqTemp.GetComponentInChildren<HingeJoint>().connectedBody = wqNode.GetComponent<Rigidbody>();
            secondwqTemp.GetComponentInChildren<HingeJoint>().connectedAnchor = new Vector3(secondwqTemp.GetComponentInChildren<HingeJoint>().connectedAnchor.x, 
                                                                                            secondwqTemp.GetComponentInChildren<HingeJoint>().connectedAnchor.y, 
                                                                                            -secondwqTemp.GetComponentInChildren<HingeJoint>().connectedAnchor.z);
            secondwqTemp.GetComponentInChildren<SpriteRenderer>().gameObject.transform.position
                = new Vector3(secondwqTemp.GetComponentInChildren<SpriteRenderer>().gameObject.transform.position.x, 
                              secondwqTemp.GetComponentInChildren<SpriteRenderer>().gameObject.transform.position.y, 
                              -secondwqTemp.GetComponentInChildren<SpriteRenderer>().gameObject.transform.position.z);
            secondwqTemp.GetComponentInChildren<SpriteRenderer>().gameObject.transform.parent = wqNode.transform;

            if (PlayerPrefs.GetInt("secondwqGet", -1) != 3)
            {
                secondwqTemp.GetComponentInChildren<SphereCollider>().gameObject.transform.parent = wqNode.transform;
            }
            else {
                secondwqTemp.GetComponentInChildren<BoxCollider>().gameObject.transform.parent = wqNode.transform;
            }
        }
        



        body.sprite = bodyImage[PlayerPrefs.GetInt("bodyUse")];
        StartCoroutine(waitFindWq());

    }

    IEnumerator waitFindWq() {
        yield return new WaitForSeconds(0.01f);
        // Every child tagged wq ignores collisions with this object's collider, so the player's
        // own weapons do not hit it.
        Transform[] childs = firstwqTemp.transform.GetComponentsInChildren<Transform>();
        foreach (Transform child in childs)
        {
            if (child.tag == "wq")
            {
                Physics.IgnoreCollision(child.gameObject.GetComponent<Collider>(), this.GetComponent<Collider>());
            }
        }
        if (PlayerPrefs.GetInt("lockwq") != 0 && PlayerPrefs.GetInt("secondwqGet", -1) >= 0)
        {
            Transform[] childs2 = secondwqTemp.transform.GetComponentsInChildren<Transform>();
            foreach (Transform child in childs2)
            {
                if (child.tag == "wq")
                {
                    Physics.IgnoreCollision(child.gameObject.GetComponent<Collider>(), this.GetComponent<Collider>());
                }
            }
        }
    }

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){ 

            Ray ray = cameraObj.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit)) { 
                if (hit.transform.tag == "touchPlane") {
                    // If the press misses the touch plane, the previous press point is kept.
                    posMouseDown = new Vector2(hit.point.x , hit.point.y );
                }
            }
        } else if (Input.GetMouseButton(0)) {
            Ray ray = cameraObj.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit)) {
                if (hit.transform.tag == "touchPlane")
                {
                    posMouseMove = new Vector2(hit.point.x , hit.point.y );
                    // The target is the last resting position plus the scaled drag. With mouseMove
                    // 2, a drag of 1.5 units right from x 0 gives x 3. z is forced to 0 and
                    // SmoothDamp eases toward the target.
                    Vector3 pos = new Vector3((posMouseMove.x - posMouseDown.x) * mouseMove + playerPosTemp.x,
                                              (posMouseMove.y - posMouseDown.y) * mouseMove + playerPosTemp.y,
                                              0f);
                    player.position = Vector3.SmoothDamp(player.position, pos, ref velocity, smoothTime);
                }
            }
         
        } else if (Input.GetMouseButtonUp(0)) {
            // Storing the release position makes the next drag start from where the player is now.
            playerPosTemp = player.position;
        }
	}

    public void HPdown(float hpD)
    {
        // HPshow keeps its own copy of HP, so both copies are reduced. gm.hit runs on every hit,
        // including the one that ends the game.
        GetComponent<HPshow>().hit(hpD);
        HP -= hpD;
        if (HP <= 0)
        {
            gameOver();
        }
        gm.hit();

    }

    public void gameOver()
    {


        UnityCallSDK.U3dCallFireBase("level_field", PlayerPrefs.GetInt("level").ToString());
        UnityCallSDK.U3dCallFireBase("missionfield_" + PlayerPrefs.GetInt("level").ToString(), string.Empty);

         // The per-level fieldlevel flag makes first_level_field fire only the first time that
         // level is failed.
         if (PlayerPrefs.GetInt("fieldlevel" + PlayerPrefs.GetInt("level").ToString()) == 0)
        {
            UnityCallSDK.U3dCallFireBase("first_level_field", PlayerPrefs.GetInt("level").ToString());
            PlayerPrefs.SetInt("fieldlevel" + PlayerPrefs.GetInt("level").ToString(), 1);
        }

        gm.gameOver();
        gm.image.sprite = gm.fail;
        // After death the body, weapon node and collider are turned off and the first weapon is
        // destroyed; then two effects loaded from Resources are spawned at the player.
        transform.Find("body").gameObject.SetActive(false);
        wqNode.SetActive(false);
        GetComponent<Collider>().enabled = false;
        Destroy(firstwqTemp);
        Instantiate(Resources.Load("FX/FX_die") as GameObject, transform.position, Quaternion.identity);
        Instantiate(Resources.Load("jls") as GameObject, transform.position, Quaternion.identity);
    }

    void OnCollisionStay(Collision other) {
        if (other.gameObject.tag == "edge")
        {
            if (other.gameObject.name == "edgeU")
            {
                // Each edge sets one axis to the wall's centre minus or plus half its scale plus
                // one unit. For example, edgeU at y 10 with scale y 2 puts the player at y 8.
                transform.position = new Vector3(transform.position.x, other.transform.position.y - (other.transform.localScale.y / 2f + 1f), transform.position.z);
            }
            else if (other.gameObject.name == "edgeD")
            {

                transform.position = new Vector3(transform.position.x, other.transform.position.y + (other.transform.localScale.y / 2f + 1f), transform.position.z);
            }
            else if (other.gameObject.name == "edgeL")
            {
                transform.position = new Vector3(other.transform.position.x + (other.transform.localScale.x / 2f + 1f), transform.position.y, transform.position.z);
            }
            else if (other.gameObject.name == "edgeR") {
                transform.position = new Vector3(other.transform.position.x - (other.transform.localScale.x / 2f + 1f), transform.position.y, transform.position.z);
            }
        }
    }
}
