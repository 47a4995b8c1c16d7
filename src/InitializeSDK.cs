/*
 * Animates a loading label with one, two or three dots on a three-second cycle. After three
 * seconds it calls UnityCallSDK.U3dCallSDK, hides Notice and shows Loading.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitializeSDK : MonoBehaviour
{
    public GameObject Notice;
    public GameObject Loading;

    public Text text;
    private float time;

    // Use this for initialization
    void Start()
    {
        Invoke("ShowLoading", 3f);
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;

        if (time <= 1f)
        {
            text.text = "加载中.";
        }
        if (time > 1f && time <= 2f)
        {
            text.text = "加载中..";
        }
        if (time > 2f && time <= 3f)
        {
            text.text = "加载中...";
        }

        // Resetting after three seconds restarts the cycle; for example, time 1.5 falls in the
        // two-dot band.
        if (time > 3f)
        {
            time = 0;
        }
    }

    public void ShowLoading()
    {
        UnityCallSDK.U3dCallSDK("800", "800");
        Notice.SetActive(false);
        Loading.SetActive(true);
    }

}
