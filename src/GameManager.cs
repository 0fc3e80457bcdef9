/*
 * Runs the end of a level, pausing and restarting. EndGame shows the completion panel and, on its
 * first call only, spawns confetti, adds coins to a PlayerPrefs total based on the finishing time
 * in seconds, shows the time taken and schedules an ad. Pause and unpause toggle the pause screen
 * and the istimer flag of the first Player3DExample found.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    private float min;
    public Text award;
    private int coins;
    public Text timetext;
    string awardPrefix = "Coins Awarded : ";
    string score_key = "total_Sc";
    /// <summary>
    /// Set by the first EndGame call, so later calls only re-show the panel and award nothing more.
    /// </summary>
    bool gameEnd;
    public GameObject complete_lev;
    public GameObject player;
    public GameObject confetti, pause_screen;
    bool canCelebrate = true;

    public Vector3 offset_far = new Vector3(0, 18, -18);

    public void EndGame(float time) 
    {

        complete_lev.SetActive(true);
        if (gameEnd == false)
        {
            // A missing key reads as 0, so the first award starts the total from zero.
            coins = PlayerPrefs.GetInt(score_key);
            celebrate();
            // For time 125, min is 2 and 125 % 60 is 5, giving "02 min 05 sec"; 125 is above 120,
            // so 2 coins are added.
            min = Mathf.FloorToInt(time / 60);
            if (time <= 60)
            {

                PlayerPrefs.SetInt(score_key, coins + 7);
                award.text = awardPrefix + "70";
            }
            else if (time > 60 && time <= 120)
            {

                PlayerPrefs.SetInt(score_key, coins + 4);
                award.text = awardPrefix + "40";
            }
            else
            {

                PlayerPrefs.SetInt(score_key,coins + 2);
                award.text = awardPrefix + "20";
            }
            gameEnd = true;
            timetext.text = "Time Taken : " + min.ToString("00") + " min " + Mathf.FloorToInt((time % 60)).ToString("00") + " sec ";
            // Invoke looks manageAds up by name, so renaming it silently stops the ad.
            Invoke("manageAds", 1.3f);
        }
    }

    void celebrate() {
        if (canCelebrate)
        {
            Vector3 pos_n = player.transform.position;
            pos_n.y += 4;
            Instantiate(confetti, pos_n, Quaternion.identity);
            // Confetti spawns at most once per loaded scene.
            canCelebrate = false;
        }
        
    }
   
    void manageAds()
     {
        AdManager.Instance.manageAds();
        }
        

    //setActive
    public void pause_game() {
        FindObjectOfType<Player3DExample>().istimer = false;
        pause_screen.SetActive(true);
    }

    public void restart() {
        // Reloading builds new instances, so gameEnd and canCelebrate start over.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
       }
    public void unpause_game() {
        FindObjectOfType<Player3DExample>().istimer = true;
        pause_screen.SetActive(false);
    }

    void Awake()
    {


    }

}
