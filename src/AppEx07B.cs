/*
 * Shows the success count saved by the game scene and a rank image chosen from it, with buttons to
 * reload scene 0 or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AppEx07B : MonoBehaviour
{
    int iSuccess;
    public Sprite[] spDeg;
    public Text txtSuccess;
    public Image imgDeg;


    void Start()
    {
        iSuccess = PlayerPrefs.GetInt("SuccessTimes");
        txtSuccess.text = iSuccess.ToString();
    }

    void Update()
    {
        // 0 picks sprite 0, 1–3 sprite 1, 4–6 sprite 2, and 7 or more sprite 3.
        if (iSuccess == 0)
        {
            imgDeg.sprite = spDeg[0];
        }
        else if (iSuccess <= 3)
        {
            imgDeg.sprite = spDeg[1];
        }
        else if (iSuccess <= 6)
        {
            imgDeg.sprite = spDeg[2];
        }
        else
        {
            imgDeg.sprite = spDeg[3];
        }

    }

    public void Replay()
    {
        SceneManager.LoadScene(0);
    }

    public void GameExit()
    {
        Application.Quit();
    }
}
