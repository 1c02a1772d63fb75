/*
 * Animates the result screen by counting time, kills and health up one tick at a time from
 * ResultManager, then hands off to CoinCalculator. Three coroutines run in turn, each stopping
 * itself and starting the next through the shared courtine field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultPresenter : MonoBehaviour {

    public float displayTimeSpeed;
    public float displayEnemiesSpeed;
    public float displayHealthSpeed;

    public Text TimeText;
    public Text EnemiesText;
    public Text HealthText;

    IEnumerator courtine;

    int time;
    int minutes;
    int seconds;

    int enemies;
    int health;



    private void Start() {

        SoundManager.Instance.WinScreen.Play();

        // Shows "0/base" before the health count starts, using the part after the slash.
        HealthText.text = "0/" + ResultManager.health.Split('/')[1];

        courtine = DisplayTime();
        StartCoroutine(courtine);
    }

    /// <summary>
    /// Each tick adds one second, so for a ResultManager.time of 75.3 the count stops at 76, the
    /// first whole second not below it, and shows 01:16.
    /// </summary>
    IEnumerator DisplayTime() {
        while(true) {
            yield return new WaitForSeconds(displayTimeSpeed);
            time++;
            seconds++;
            // Seconds roll over into minutes at 60, and both are padded to two digits.
            if(seconds >=60) {
                seconds = 0;
                minutes++;
            }

            string min = minutes < 10 ? "0" + minutes :minutes.ToString();
            string sec = seconds < 10 ? "0" + seconds :seconds.ToString();

            TimeText.text = min+":"+sec;

            if(time >= ResultManager.time) {
                StopCoroutine(courtine);
                TimeText.gameObject.GetComponent<Animator>().Play("popEffect");
                courtine = DisplayEnemies();
                StartCoroutine(courtine);
            }
        }
    }

    IEnumerator DisplayEnemies() {
        while (true) {
            yield return new WaitForSeconds(displayEnemiesSpeed);
            // The counter stops at the kills, so zero kills displays 00.
            if (enemies < ResultManager.enemiesKilled) enemies++;

            string enem = enemies < 10 ? "0" + enemies : enemies.ToString();

            EnemiesText.text = enem;

            if (enemies >= ResultManager.enemiesKilled) {
                StopCoroutine(courtine);
                EnemiesText.gameObject.GetComponent<Animator>().Play("popEffect");
                courtine = DisplayHealth();
                StartCoroutine(courtine);
            }
        }
    }

    /// <summary>
    /// Counts up to the current health, the part before the slash, keeping base health after the
    /// slash.
    /// </summary>
    IEnumerator DisplayHealth() {
        string[] healthParts = ResultManager.health.Split('/');
        while (true) {
            yield return new WaitForSeconds(displayHealthSpeed);
            health++;

            HealthText.text = health + "/" +healthParts[1];

            if (health >= int.Parse(healthParts[0])) {
                HealthText.gameObject.GetComponent<Animator>().Play("popEffect");
                // Needs an object named Coins that carries a CoinCalculator.
                GameObject.Find("Coins").GetComponent<CoinCalculator>().ResultScene();
                StopCoroutine(courtine);
            }
        }
    }

}
