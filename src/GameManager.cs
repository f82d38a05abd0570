/*
 * Starts the match after a six-second delay by enabling the alarm and the first two enemies;
 * GameOver plays the broken-plane and end UI animations, then quits 14 seconds later.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    [Header("Items")]
    public GameObject alarm;
    public GameObject[] enemies;
    public Animator PlaneAnim;
    public Animator UIAnim;

    void Start()
    {
        Invoke("BeginMatch", 6f);
    }

    void BeginMatch()
    {
        alarm.SetActive(true);
        enemies[0].SetActive(true);
        enemies[1].SetActive(true);
    }

    public void GameOver()
    {
        PlaneAnim.SetBool("IsBroken", true);
        UIAnim.SetBool("End", true);
        Invoke("EndGame", 14f);
    }

    public void EndGame()
    {
        Application.Quit();
    }

}
