/*
 * Cycles an Image through spSec at iNum frames per second. Two buttons raise or lower the speed
 * between iLowerBound and iUpperBound, and each button is hidden once its bound is reached.
 */
using UnityEngine;
using UnityEngine.UI;


public class SpriteChange : MonoBehaviour
{
    public Sprite[] spSec;
    public Image imgSec;
    public int iSec;
    int iMin;
    float fStartTime;
    public int iNum = 1;

    public Text txtNum;
    public Button btnA;
    public Button btnS;
    public int iUpperBound;
    public int iLowerBound;
    private int iCurrentSec;
    void Start()
    {
        imgSec.sprite = spSec[iSec];
        fStartTime = Time.time;
    }

    void Update()
    {
        // iNum is frames per second from the base frame. Base 5, speed 3, 2 seconds gives frame
        // 11. After the last frame comes frame 0 again.
        iSec = (iCurrentSec + (int)((Time.time - fStartTime) * iNum)) % spSec.Length;
        imgSec.sprite = spSec[iSec];

        txtNum.text = iNum.ToString();

        if (iNum >= iUpperBound)
        {
            btnA.gameObject.SetActive(false);
        }
        else
        {
            btnA.gameObject.SetActive(true);
        }

        if (iNum <= iLowerBound)
        {
            btnS.gameObject.SetActive(false);
        }
        else
        {
            btnS.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The timer restarts from the frame now shown, even at the bound, so the new speed continues
    /// from that frame instead of jumping.
    /// </summary>
    public void Inc()
    {
        if(iNum < iUpperBound)
        {
            iNum++;
        }
        fStartTime = Time.time;
        iCurrentSec = iSec;
    }
    /// <summary>
    /// Rebases the timer the same way Inc does.
    /// </summary>
    public void Dec()
    {
        if (iNum > iLowerBound)
        {
            iNum--;
        }
        fStartTime = Time.time;
        iCurrentSec = iSec;
    }
}
