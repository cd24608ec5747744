/*
 * Runs a timed 1A2B number-guessing game: Start draws four distinct digits as the answer, the
 * digit buttons fill a four-slot guess, and sending it scores exact-position matches (A) and
 * wrong-position matches (B) into a ten-row history. iKeyIn is the shared cursor: PressNum
 * advances it, PressBS steps it back, Reset zeroes it, and Update shows or hides the backspace and
 * send buttons from it each frame. A 4A result counts a success, draws a new answer and may add
 * time. When guesses or time run out, the success count is saved to PlayerPrefs and scene 1 loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class AppEx06 : MonoBehaviour
{
    public Button[] btnNum;
    public Button btnSend;
    public Button btnBS;
    public int iKeyIn;
    public Text txtAnswer;
    public Text txtTime;
    public Text txtCount;
    public Text txtSuccess;
    public Text[] txtR;
    public Text[] txtN;
    /// <summary>
    /// Two sprites per digit: index no*2 while the button is available, and no*2+1 once it is used
    /// in the current guess.
    /// </summary>
    public Sprite[] sprNum;
    /// <summary>
    /// CNum receives genRnd's draw, XNum holds the answer being guessed, and YNum holds the
    /// player's guess.
    /// </summary>
    private int[] CNum = new int[4];
    private int[] XNum = new int[4];
    private int[] YNum = new int[4];
    private float fStartTime;
    public int iCount = 10;
    public int iStep;
    private float fRemainTime;
    /// <summary>
    /// fStartTime is set only in Start, so the clock keeps running across new answers; only a
    /// larger total adds time.
    /// </summary>
    private float fTotalTime = 60;
    private float fPassTime;
    int iSuccess;
    private int A, B;

    void Start()
    {
        fStartTime = Time.time;
        txtCount.text = iCount.ToString();

        genRnd(0, 9, 4);

        txtAnswer.text = string.Empty;
        for (int i=0; i < 4; i++)
        {
            XNum[i] = CNum[i];
            txtAnswer.text += XNum[i].ToString();
        }

        for (int i=0; i < 10; i++)
        {
            txtR[i].text = string.Empty;
        }

        for(int i=0; i<4; i++)
        {
            txtN[i].text = string.Empty;
        }

        btnBS.gameObject.SetActive(false);
        btnSend.gameObject.SetActive(false);

        txtSuccess.text = iSuccess.ToString();
    }

    void Update()
    {
        // A cursor of 0 hides both buttons, 1 shows backspace, 4 shows send, and 3 hides send
        // again after a backspace from a full guess; 2 changes nothing.
        switch(iKeyIn)
        {
            case 0:
                btnBS.gameObject.SetActive(false);
                btnSend.gameObject.SetActive(false);
                    break;
            case 1:
                btnBS.gameObject.SetActive(true);
                    break;
            case 2:
                break;
            case 3:
                btnSend.gameObject.SetActive(false);
                break;
            case 4:
                btnSend.gameObject.SetActive(true);
                break;
        }

        fPassTime = Time.time - fStartTime;
        fRemainTime = fTotalTime - fPassTime;
        txtTime.text = string.Format("{0:F0}", fRemainTime);

        if (iCount <=0 || fRemainTime <= 0)
        {
            // The result scene reads the same key.
            PlayerPrefs.SetInt("SuccessTimes", iSuccess);
            SceneManager.LoadScene(1);
        }
    }

    public void PressNum(int no)
    {
        // A fifth press is ignored. Disabling the button keeps each digit to one use per guess, so
        // a guess never repeats a digit.
        if (iKeyIn <= 3)
        {
            txtN[iKeyIn].text = no.ToString();
            YNum[iKeyIn] = no;
            btnNum[no].image.sprite = sprNum[no * 2 + 1];
            btnNum[no].enabled = false;
            iKeyIn++;
        }
    }

    public void PressBS()
    {
        if (iKeyIn > 0)
        {
            iKeyIn--;
            // Finds which button to re-enable by parsing the digit shown in the slot being
            // cleared.
            int no = int.Parse(txtN[iKeyIn].text);
            Debug.Log(no.ToString());
            btnNum[no].image.sprite = sprNum[no * 2];
            btnNum[no].enabled = true;
            txtN[iKeyIn].text = string.Empty;
        }
    }

    public void PressSend()
    {
        // The count drops before scoring, and Reset clears the slots only after YNum has been
        // scored.
        if (iCount > 0)
        {
            iCount--;
            Compare1A2B();
            txtCount.text = iCount.ToString();
            Reset();
        }
    }

    /// <summary>
    /// YNum is left as is and overwritten by the next guess.
    /// </summary>
    private void Reset()
    {
        for (int i = 0; i < 4; i++)
        {
            txtN[i].text = string.Empty;
        }

        for (int i = 0; i < 10; i++)
        {
            btnNum[i].image.sprite = sprNum[i * 2];
            btnNum[i].enabled = true;
        }
        iKeyIn = 0;
    }

    /// <summary>
    /// After a win, restores ten guesses and clears the slots and history, but the clock and
    /// success count carry on.
    /// </summary>
    private void RePlay()
    {
        iCount = 10;
        txtCount.text = iCount.ToString();
        Reset();

        genRnd(0, 9, 4);

        txtAnswer.text = string.Empty;
        for (int i = 0; i < 4; i++)
        {
            XNum[i] = CNum[i];
            txtAnswer.text += XNum[i].ToString();
        }

        for (int i = 0; i < 10; i++)
        {
            txtR[i].text = string.Empty;
        }

    }

    void genRnd(int min, int max,int takeOut)
    {
        // With min 0 and max 9 there are ten candidates; takeOut must not exceed this or CNum's
        // four entries.
        int iSize = max - min + 1;
        int iLeft = iSize;
        int ndxTemp;
        int[] numAry = new int[iSize];

        for (int i = 0; i < iSize; i++)
        {
            numAry[i] = min + i;
        }

        for (int i = 0; i < takeOut; i++)
        {
            // The shift loop below removes the picked entry by moving later entries down one, so
            // no digit is drawn twice. Example: with iLeft 10, iPick 3 takes digit 3, the array
            // starts 0,1,2,4 and iLeft becomes 9.
            int iPick = Random.Range(0, iLeft);
            Debug.Log(iPick.ToString()+" "+numAry[iPick].ToString());
            CNum[i] = numAry[iPick];

            for (ndxTemp = iPick; ndxTemp < iLeft - 1; ndxTemp++)
            {
                numAry[ndxTemp] = numAry[ndxTemp + 1];
            }
            iLeft--;
        }
    }

    void Compare1A2B()
    {
        A = 0; B = 0;
        // Each answer digit is checked against every guess digit. Answer 1234 and guess 1243 give
        // 2A2B.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                if (XNum[i] == YNum[j])
                {
                    if (i == j)
                    {
                        A++;
                    }
                    else
                    {
                        B++;
                    }
                }
            }
        }

        // Runs after PressSend decrements, so the first guess fills row 0 and the tenth fills row
        // 9.
        int iRow = 9 - iCount;
        txtR[iRow].text = (iRow + 1).ToString()+". ";

        for (int i = 0; i < 4; i++)
        {
            txtR[iRow].text += YNum[i].ToString();
        }
        txtR[iRow].text += " " + A.ToString() + "A" + B.ToString() + "B";

        if (A == 4)
        {
            iSuccess++;
            RePlay();
            // RePlay has already cleared the history, including the row just written. Only the
            // first two successes add time: 40 seconds, then 20.
            if (iSuccess == 1)
            {
                fTotalTime += 40;
            }
            else if(iSuccess == 2)
            {
                fTotalTime += 20;
            }
            txtSuccess.text = iSuccess.ToString();
        }
    }
}
