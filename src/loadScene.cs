/*
 * Plays a transition and then switches scenes. ChargerScene sets the animator's Change flag,
 * writes the year and place labels, and starts a coroutine that loads the named scene after a
 * delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class loadScene : MonoBehaviour
{
    public string nextYear;
    public Text year;
    public Text city;
    public string scene;
    public Animator animmator;
    public string nom;

    public void ChargerScene()
    {
        animmator.SetBool("Change", true);
        year.text = nextYear;
        city.text = nom;
        StartCoroutine(nextLevelTimer());
    }

    IEnumerator nextLevelTimer()
    {
        // WaitForSeconds counts scaled time, so the five-second delay stretches or stalls when
        // Time.timeScale is lowered or set to 0.
        yield return new WaitForSeconds(5f);
        SceneManager.LoadScene(scene);
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
