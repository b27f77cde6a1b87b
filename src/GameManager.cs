/*
 * Ends a game once: it copies the current Objectives score and Clock time into Persistant, then
 * loads the GameOver scene after delay seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public float delay = 0f;
    bool isGameFinished = false;

    private static int finalScore;
    private static float finalTime;

    public void GameOver()
    {
        // PlayerController calls this every frame while HP is at or below zero. The flag makes
        // sure the snapshot and the scene load are scheduled only once.
        if (!isGameFinished)
        {
            FindObjectOfType<Persistant>().finalScore = FindObjectOfType<Objectives>().score;
            FindObjectOfType<Persistant>().finalTime = FindObjectOfType<Clock>().time;
            isGameFinished = true;
            Invoke("Restart", delay);
        }
    }

    void Restart()
    {
        SceneManager.LoadScene("GameOver");
    }

}
