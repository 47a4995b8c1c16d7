/*
 * Spawns one level's wave of enemies near the player at random intervals. Start reads the saved
 * level from PlayerPrefs, clamps it to the wave table, tells the game manager how many enemies to
 * expect, and starts the spawn coroutine. The wave's last enemy shows the tip object and uses the
 * highest prefab the level allows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class create : MonoBehaviour
{
    /// <summary>
    /// 添加第几波敌人
    /// </summary>
    public int[] enemyCountForLevel;

    public float createCD;

    public GameObject[] enemyForLevel;

    public int level;

    private int levelTemp;

    public GameObject enemyTip;
    private gameManage gm;
    void Start()
    {
        gm=GameObject.FindGameObjectWithTag("gameManage").GetComponent<gameManage>();
        // A missing "level" key reads as 0, so play starts at level 1.
        if(PlayerPrefs.GetInt("level")==0)
        {
            PlayerPrefs.SetInt("level",1);
        }
        level=PlayerPrefs.GetInt("level");
        if(level>=enemyCountForLevel.Length)
        {
            level=enemyCountForLevel.Length-1;
        }
        GameObject.FindGameObjectWithTag("gameManage").GetComponent<gameManage>().enemyCount=enemyCountForLevel[level];
        StartCoroutine(createEnemy());
        levelTemp=level; 
    }

    IEnumerator createEnemy()
    {
        for (int i = 0; i < enemyCountForLevel[level]; i++)
        {
            // Integer Range excludes its maximum, so the delay is 2 or 3 seconds.
            createCD = Random.Range(2, 4);
            yield return new WaitForSeconds(createCD);
            int n = 1;
            if (Random.Range(0, 100) > 50)
            { n = -1; }
            // n flips both offsets together: spawn 20 right and 10 up, or 20 left and 10 down.
            Vector3 pos = new Vector3(GameObject.FindGameObjectWithTag("Player").transform.position.x + 20 * n , GameObject.FindGameObjectWithTag("Player").transform.position.y + 10 * n, 0);
            if (levelTemp >= enemyForLevel.Length)
            {
                levelTemp = enemyForLevel.Length;
            }
            if (i != enemyCountForLevel[level]-1)
            {
                // Ordinary enemies take an index from 0 to levelTemp-2, so level 3 picks prefab 0
                // or 1.
                Instantiate(enemyForLevel[Random.Range(0, levelTemp - 1)], pos, Quaternion.identity);
            }
            else
            {
                enemyTip.SetActive(true);
                Instantiate(enemyForLevel[levelTemp - 1], pos, Quaternion.identity);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
