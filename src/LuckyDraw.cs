/*
 * Runs a slot-style prize draw each time the object is enabled. A weighted random prize index is
 * picked, and four icon images scroll left, each wrapping to the right, until a step count tied to
 * that index is reached; speed falls evenly to its minimum on the last step. Load and GetReward
 * show and animate the prize for the same index, and OnCoinEnd or OnWQ1End saves it to PlayerPrefs
 * and turns the object off. While the coins fly, Update scrambles the coin display's digits.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LuckyDraw : MonoBehaviour
{
    public Image Icons;
    public Image IconsA;
    public Image IconsL;
    public Image IconsR;
    public float rollSpeed;

    int rollingCount;
    int rollingCountTarget;
    Vector3 originPos;
    Vector3 originPosA;
    Vector3 originPosL;
    Vector3 originPosR;
    /// <summary>
    /// Number of extra full rounds of six icons added to the step count, so every draw takes
    /// rollingCountTarget + 36 steps.
    /// </summary>
    float rollCount = 6;

    public Sprite[] sprites;
    bool IsRolling;
    public const int LotteryItemTypeCount = 6;
    const float maxRollSpeed = 8000;
    const float minRollSpeed = 500;
    public Image[] imageOrigins;
    /// <summary>
    /// Icons in strip order, leftmost first. The end-of-roll snapping indexes entries 0 to 3, so
    /// the list needs at least four.
    /// </summary>
    public List<Image> images = new List<Image>();
    int index = 0;

    int coinsum;

    public GameObject main, settlementUI;
    public GameObject weaponOneObject, weaponTwoObject, coin;
    public Text coin_Text;

    public GameObject wq1_Anim, wq2_Anim, coin_Anim;

    public Transform coinTR;
    public Text coinText;

    int allCoin;
    int sum;
    int[] coinValue;
    string coinValueText;
    public GameObject[] coinPrefabs;
    bool changeCoin;

    public GameObject frame;
    public GameObject treasureBox, box2Anim;

    public gameManageMain gameManager;

    // Use this for initialization
    void Start()
    {
        rollCount = 6;
        IsRolling = false;
        originPos = Icons.transform.position;

        originPosA = IconsA.transform.position;
        originPosL = IconsL.transform.position;
        originPosR = IconsR.transform.position;
        for (int i = 0; i < imageOrigins.Length; i++)
        {
            // Needs sprites to be at least as long as imageOrigins.
            imageOrigins[i].sprite = sprites[i];
        }
        index = imageOrigins.Length - 1;
    }

    void OnEnable()
    {
        changeCoin = false;
        allCoin = PlayerPrefs.GetInt("coin");
        Debug.Log("allCoin" + allCoin);
        // coinValue is sized to the digit count on display; the scramble in Update keeps that same
        // count.
        sum = coinText.text.Length;
        coinValue = new int[sum];
        main.SetActive(true);
        // Invoke by name starts the draw one second after the object appears.
        Invoke("Lottery", 1f);
    }

    void Update()
    {


        // Scrambling runs only once the third coin prefab has reached or passed coinTR on x and
        // both the draw panel and the settlement panel are hidden; OnCoinEnd later writes the real
        // total.
        if (coinPrefabs[2].transform.position.x <= coinTR.position.x && !main.activeInHierarchy && !settlementUI.activeInHierarchy)
        {
            changeCoin = true;
        }
        else
        {
            changeCoin = false;
        }

        if (changeCoin)
        {
            for (int i = 0; i < coinText.text.Length; i++)
            {
                coinValue[i] = Random.Range(0, 10);
                coinValueText += coinValue[i].ToString();
            }
            coinText.text = coinValueText;
            // Cleared so the next frame builds a fresh string instead of appending to the old one.
            coinValueText = string.Empty;
        }
        if (IsRolling)
        {
            Debug.Log("开始");
            Icons.transform.Translate(Vector3.left * Time.deltaTime * rollSpeed);
            IconsA.transform.Translate(Vector3.left * Time.deltaTime * rollSpeed);
            IconsR.transform.Translate(Vector3.left * Time.deltaTime * rollSpeed);
            IconsL.transform.Translate(Vector3.left * Time.deltaTime * rollSpeed);

            // Once the last icon in the list reaches the right slot, the leftmost icon wraps to
            // entry slot A and one step is counted.
            if (images[images.Count - 1].transform.position.x <= originPosR.x)
            {
                images[0].transform.position = originPosA;
                rollingCount += 1;
                // The wrapped icon gets sprite (step + 2) mod 6. With four icons, the one at list
                // index 1 at the end wrapped two steps earlier, so the centre shows
                // sprites[rollingCountTarget].
                images[0].sprite = sprites[(rollingCount + 2) % LotteryItemTypeCount];
                // Each step removes an equal share of 7500, so after target + 36 steps the speed
                // lands on 500. For target 3 that is 39 steps of about 192.3 each.
                rollSpeed -= (maxRollSpeed - minRollSpeed) / (rollingCountTarget + LotteryItemTypeCount * rollCount);

                images.RemoveAt(0);
                // The wrapped icon is re-added at the end of the list by finding whichever icon
                // sits exactly at slot A's x.
                for (int i = 0; i < imageOrigins.Length; i++)
                {
                    if (imageOrigins[i].transform.position.x == originPosA.x)
                    {
                        images.Add(imageOrigins[i]);
                    }
                }

            }

            // rollingCount rises by exactly one per step, so this equality is always reached.
            if (rollingCount == rollingCountTarget + LotteryItemTypeCount * rollCount)
            {
                IsRolling = false;
                // Snaps the four icons onto exact slots (left, centre, right and entry), because
                // per-frame movement overshoots them.
                images[0].transform.position = originPosL;
                images[1].transform.position = originPos;
                images[2].transform.position = originPosR;
                images[3].transform.position = originPosA;
                frame.GetComponent<DOTweenAnimation>().DORestartAllById("1");
                for (int i = 0; i < imageOrigins.Length; i++)
                {
                    // Restarts the tween only on icons with x above the left slot and at most the
                    // centre, which after snapping selects the centre icon.
                    if (imageOrigins[i].transform.position.x > originPosL.x)
                    {
                        if (imageOrigins[i].transform.position.x <= originPos.x)
                        {
                            imageOrigins[i].GetComponent<DOTweenAnimation>().DORestart();
                        }
                    }
                }

            }

        }
    }

    public void Load()
    {

        // Prize by index: 0, 1, 2, 3 and 5 give 100, 1000, 2000, 300 and 500 coins, and 4 gives
        // weapon one with no coins.
        switch (rollingCountTarget)
        {
            case 0:
                weaponOneObject.SetActive(false);
                weaponTwoObject.SetActive(false);
                coin.SetActive(true);
                coin_Text.text = "100";
                coinsum = 100;
                break;
            case 1:
                weaponOneObject.SetActive(false);
                weaponTwoObject.SetActive(false);
                coin.SetActive(true);
                coin_Text.text = "1000";
                coinsum = 1000;
                break;
            case 2:
                weaponOneObject.SetActive(false);
                weaponTwoObject.SetActive(false);
                coin.SetActive(true);
                coin_Text.text = "2000";
                coinsum = 2000;
                break;
            case 3:
                weaponOneObject.SetActive(false);
                weaponTwoObject.SetActive(false);
                coin.SetActive(true);
                coin_Text.text = "300";
                coinsum = 300;
                break;
            case 4:
                weaponOneObject.SetActive(true);
                weaponTwoObject.SetActive(false);
                coin.SetActive(false);
                coinsum = 0;
                break;
            case 5:
                weaponOneObject.SetActive(false);
                weaponTwoObject.SetActive(false);
                coin.SetActive(true);
                coin_Text.text = "500";
                coinsum = 500;
                break;
            default: break;
        }
        main.SetActive(false);
        settlementUI.SetActive(true);

    }

    public void GenerateRollingCount()
    {
        // Weights out of 100: index 0 is 20, 1 is 4, 2 is 2, 3 is 36, 4 is 1 and 5 is 37.
        int rand = Random.Range(0, 100);
        if (rand >= 0 && rand < 20)
        {
            rollingCountTarget = 0;
        }
        else if (rand >= 20 && rand < 24)
        {
            rollingCountTarget = 1;
        }
        else if (rand >= 24 && rand < 26)
        {
            rollingCountTarget = 2;
        }
        else if (rand >= 26 && rand < 62)
        {
            rollingCountTarget = 3;
        }
        else if (rand >= 62 && rand < 63)
        {
            rollingCountTarget = 4;
        }
        else if (rand >= 63 && rand < 100)
        {
            rollingCountTarget = 5;
        }
    }

    public void Lottery()
    {
        GenerateRollingCount();
        rollingCount = 0;
        rollSpeed = maxRollSpeed;
        IsRolling = true;
        Icons.enabled = true;
        IconsA.enabled = true;
    }

    public void GetReward()
    {
        // Index 4 plays the weapon path; every other index restarts the path on each coin prefab.
        switch (rollingCountTarget)
        {
            case 0:
                coin_Anim.SetActive(true);
                foreach (GameObject coinPrefab in coinPrefabs)
                {
                    coinPrefab.GetComponent<DOTweenPath>().DORestart();
                }
                break;
            case 1:
                coin_Anim.SetActive(true);
                foreach (GameObject coinPrefab in coinPrefabs)
                {
                    coinPrefab.GetComponent<DOTweenPath>().DORestart();
                }
                break;
            case 2:
                coin_Anim.SetActive(true);
                foreach (GameObject coinPrefab in coinPrefabs)
                {
                    coinPrefab.GetComponent<DOTweenPath>().DORestart();
                }
                break;
            case 3:
                coin_Anim.SetActive(true);
                foreach (GameObject coinPrefab in coinPrefabs)
                {
                    coinPrefab.GetComponent<DOTweenPath>().DORestart();
                }
                break;
            case 4:
                wq1_Anim.SetActive(true);
                wq1_Anim.GetComponent<DOTweenPath>().DORestart();
                break;
            case 5:
                coin_Anim.SetActive(true);
                foreach (GameObject coinPrefab in coinPrefabs)
                {
                    coinPrefab.GetComponent<DOTweenPath>().DORestart();
                }
                break;
            default: break;
        }
        Invoke("HideSettlement", 1f);
    }

    public void HideSettlement()
    {
        settlementUI.SetActive(false);
    }

    public void OnCoinEnd()
    {
        Debug.Log("coinsum" + coinsum);
        changeCoin = false;
        // Adds the drawn coins to the total read in OnEnable and saves it before the object turns
        // itself off.
        allCoin += coinsum;
        Debug.Log("allCoin" + allCoin);
        PlayerPrefs.SetInt("coin", allCoin);
        coinText.text = string.Empty + allCoin;
        gameManager.coinCount = PlayerPrefs.GetInt("coin");
        coin_Anim.SetActive(false);
        // The second box animation plays only when openbox2 is set and treasureBox is not already
        // shown.
        if (PlayerPrefs.GetInt("openbox2") > 0 && !treasureBox.activeInHierarchy)
        {
            box2Anim.SetActive(true);
            box2Anim.GetComponent<DOTweenAnimation>().DORestartAllById("box");
        }
        gameObject.SetActive(false);
    }

    public void OnWQ1End()
    {
        // Records the weapon prize in PlayerPrefs before gameManager.checkwq runs, which happens
        // after this object is turned off.
        PlayerPrefs.SetInt("firstwq6", 1);
        UnityCallSDK.U3dCallFireBase("weapon", "firstwq6");
        wq1_Anim.SetActive(false);
        if (PlayerPrefs.GetInt("openbox2") > 0 && !treasureBox.activeInHierarchy)
        {
            box2Anim.SetActive(true);
            box2Anim.GetComponent<DOTweenAnimation>().DORestartAllById("box");
        }
        gameObject.SetActive(false);
        gameManager.checkwq();
    }

    public void OnWQ2End()
    {
        PlayerPrefs.SetInt("secondwq6", 1);
        wq2_Anim.SetActive(false);
        gameObject.SetActive(false);
    }
}
