using UnityEngine;

/// <summary>
/// Game scene: sets up every place, moves between them and hands taps to the current place.
/// The places share no type, so they are reached through SendMessage.
/// </summary>
public class GamesceneController : MonoBehaviour
{
    //ゲームのBGM
    public static string bgmName = "gameBGM";

    public GameObject[] places;

    //ダイアログ表示中はタップを受け付けない
    public bool isDialogMode;

    private int currentPlaceNo;

    void Start()
    {
        DisplayController.AdjustCamera();

        for (int i = 0; i < places.Length; i++)
        {
            places[i].SendMessage("InitialSetup");
        }

        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().initMoveBtns();
        GameObject.Find("Numpad").GetComponent<NumpadController>().InitialSetUp();
        SoundController.Instance.PlayBGM(bgmName);

        currentPlaceNo = 0;
        places[currentPlaceNo].SendMessage("StartPlace");
    }

    //部屋を移動
    public void MovePlace(int _no)
    {
        places[currentPlaceNo].SendMessage("EndPlace");
        currentPlaceNo = _no;
        places[currentPlaceNo].SendMessage("StartPlace");
    }

    //矢印ボタン
    public void MoveLeft()
    {
        MovePlace(GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().leftMovePlaceNo);
    }

    public void MoveCenter()
    {
        MovePlace(GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().centerMovePlaceNo);
    }

    public void MoveRight()
    {
        MovePlace(GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().rightMovePlaceNo);
    }

    //タップエリアのギミックを今の部屋に渡す
    public void doGimmick(GameObject _obj)
    {
        if (!isDialogMode)
        {
            places[currentPlaceNo].SendMessage("doGimmick", _obj);
        }
    }
}
