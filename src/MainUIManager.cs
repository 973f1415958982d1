/*
 * Shows a door-open overlay whose sprite and caption are picked by index, and locks the move
 * buttons while it is up. Closing it unlocks them and may wipe saved data and return to the title
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainUIManager : MonoBehaviour
{
    public GameObject doorOpenImg;
    public Sprite[] doorImgs;
    public Sprite[] openTexts;
    public Image openText;
    public Button[] moveBtns;

    /// <summary>
    /// ShowDoorOpenImg sets this and CloseDoorOpenImg reads it. A value of 2 means closing resets
    /// progress, and an index other than 0 or 1 keeps the previous value.
    /// </summary>
    private int closeMode;
    public void ShowDoorOpenImg(int _val)
    {
        switch(_val)
        {
            case(0):
            closeMode = 2;
            break;
            case(1):
            closeMode = 0;
            break;
        }

        doorOpenImg.GetComponent<Image>().sprite = doorImgs[_val];
        openText.sprite = openTexts[_val];
        doorOpenImg.SetActive(true);

        for (int i = 0; i < moveBtns.Length; i++)
        {
            moveBtns[i].enabled = false;
        }
    }

    public void CloseDoorOpenImg()
    {
        for (int i = 0; i < moveBtns.Length; i++)
        {
            moveBtns[i].enabled = true;
        }

        doorOpenImg.SetActive(false);

        if(closeMode == 2)
        {
            PlayerPrefs.DeleteAll();
            SceneManager.LoadScene("title");
        }
    }
}
