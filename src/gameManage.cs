using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game scene manager on the object tagged "gameManage": camera shake on a hit, the game-over
/// result and the pause.
/// </summary>
public class gameManage : MonoBehaviour
{
    public int enemyCount;
    public Image image;
    public Sprite fail;

    public void hit()
    {
        GameObject.FindGameObjectWithTag("camera").GetComponent<ObjectShake>().shake = 0.5f;
    }

    public void gameOver()
    {
        image.gameObject.SetActive(true);
    }

    public void btnPause()
    {
        // Scaled time stops; banner timers run on unscaled time and go on.
        Time.timeScale = 0;
    }
}
