/*
 * Runs a room whose tap areas follow a saved flag. StartPlace loads the background and 24 numbered
 * diff sprites, shows the room and sets the move buttons. It then reads
 * FlagController.Instance.flagNo[placeNo] into placeFlagNo: 0 enables tap area 0 and 1 enables tap
 * area 1. Area 0 opens the numpad with argument 4, and area 1 stops the BGM and loads the
 * gameClear scene. EndPlace hides the room, clears the diff renderers and unloads each loaded
 * sprite.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class place25 : MonoBehaviour
{
    // 部屋の番号
    public int placeNo = 0;

    // 部屋に表示するオブジェクト
    public GameObject placeObjects = null;

    // 部屋の背景をスプライトリソースから取得するための変数
    private Sprite roombg;

    // Canvasの背景
    public GameObject background = null;
    // 差分描画をスプライトリソースから取得するための変数
    private Sprite[] bgDiffsImg = new Sprite[24];

    // タップエリア
    public GameObject[] tapAreas;

    // 部屋の背景に描画する差分用オブジェクト
    public GameObject[] bgDiffs;

    // 移動ボタン
    public GameObject leftMovePlaceNo = null, centerMovePlaceNo = null, rightMovePlaceNo = null;
    private int placeFlagNo;
    public GameObject numpad=null;
    

    
    // ゲームシーンの初期設定で部屋を非表示に
    public void InitialSetup()
    {
        placeObjects.SetActive(false);
    }

    // 部屋へ移動
    public void StartPlace()
    {
        roombg = Resources.Load<Sprite>("roomBG/place25/place25");
        background.GetComponent<SpriteRenderer>().sprite = roombg;

        for (int i = 0; i < bgDiffsImg.Length; i++)
        {
            // Paths run from place25diff0 to place25diff23, one for each slot of the 24-element
            // array.
            string bgfile = "roomBG/place25/place25diff" + i;
            bgDiffsImg[i] = Resources.Load<Sprite>(bgfile);
        }

        placeObjects.SetActive(true);
        
        //移動ボタン変更
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);
        
        // Read once per visit, so a change to this flag made while the room is open is not seen
        // until StartPlace runs again.
        placeFlagNo =FlagController.Instance.flagNo[placeNo];

        // Both areas go off first, so a flag value other than 0 or 1, such as 2, leaves the room
        // with no active tap area.
        tapAreas[0].SetActive(false);
        tapAreas[1].SetActive(false);
        
        if (placeFlagNo == 0)
        {
            tapAreas[0].SetActive(true);
            tapAreas[1].SetActive(false);
        }
        else if (placeFlagNo == 1)
        {
            tapAreas[0].SetActive(false);
            tapAreas[1].SetActive(true);
        }

    }


    public void EndPlace()
    {
        placeObjects.SetActive(false);

        background.GetComponent<SpriteRenderer>().sprite = null;
        Resources.UnloadAsset(roombg);

        for (int i = 0; i < bgDiffs.Length; i++)
        {
            bgDiffs[i].GetComponent<SpriteRenderer>().sprite = null;
        }

        for (int i = 0; i < bgDiffsImg.Length; i++)
        {
            // Walks all 24 slots filled in StartPlace, matching the loop that loaded them.
            Resources.UnloadAsset(bgDiffsImg[i]);
        }

        Resources.UnloadUnusedAssets();
    }

    // ギミック
    public void doGimmick(GameObject _obj)
    {
        //タッチしたオブジェクトとタップエリアの配列番号を紐づけ
        int eventNo = -1;
        for (int i = 0; i < tapAreas.Length; i++)
        {
            if (tapAreas[i].name == _obj.name)
            {
                eventNo = i;
            }

        }


        switch (eventNo)
        {

            case 0:
                //①
                gimmick1();
                break;

            case 1:
                //②
                gimmick2();
                break;

        }
    }

    //①
    void gimmick1()
    {
        if (placeFlagNo==0)
        {
            // The flag check repeats the condition that enabled area 0, so the numpad opens only
            // when placeFlagNo was 0 at StartPlace.
            numpad.GetComponent<NumpadController>().numpadOpen(4);
        }
    }

    //②
    void gimmick2()
    {
        if (placeFlagNo == 1)
        {
            SoundController.Instance.StopBGM();
            // SceneManager.LoadScene replaces the current scene, so nothing in this room runs
            // after this call.
            SceneManager.LoadScene("gameClear");
        }
    }

}
