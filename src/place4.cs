/*
 * Runs a room with a lock that opens with item 0. StartPlace loads the background and the
 * place4diff0 overlay, shows the room and sets the move buttons. It then shows the overlay when
 * this room's saved flag is above 0. With the flag at 0, tapping area 0 while item 0 is selected
 * plays a sound, uses the item, saves the flag as 1 and shows the overlay. With the flag at 1, the
 * same tap opens the numpad with argument 0.
 */
using UnityEngine;

public class place4 : MonoBehaviour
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
    private Sprite bgDiffsImg;

    // タップエリア
    public GameObject[] tapAreas;

    // 部屋の背景に描画する差分用オブジェクト
    public GameObject[] bgDiffs;

    // 移動ボタン
    public GameObject leftMovePlaceNo = null, centerMovePlaceNo = null, rightMovePlaceNo = null;
    /// <summary>
    /// Copy of flagNo[placeNo], loaded in StartPlace and changed by gimmick1 alongside the saved
    /// value.
    /// </summary>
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
        roombg = Resources.Load<Sprite>("roomBG/place4/place4");
        background.GetComponent<SpriteRenderer>().sprite = roombg;

        bgDiffsImg = Resources.Load<Sprite>("roomBG/place4/place4diff0");
        bgDiffs[0].GetComponent<SpriteRenderer>().sprite = bgDiffsImg;

        placeObjects.SetActive(true);

        //移動ボタン変更
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);

        placeFlagNo =FlagController.Instance.flagNo[placeNo];

        bgDiffs[0].SetActive(false);
        // Any positive value, for example 2, shows the overlay, although gimmick1 acts only on 0
        // and 1.
        if (placeFlagNo > 0)
        {
            bgDiffs[0].SetActive(true);
        }
    }


    public void EndPlace()
    {
        placeObjects.SetActive(false);

        background.GetComponent<SpriteRenderer>().sprite = null;
        Resources.UnloadAsset(roombg);
        bgDiffs[0].GetComponent<SpriteRenderer>().sprite = null;
        // Releases the overlay sprite from StartPlace after the renderer has dropped it.
        Resources.UnloadAsset(bgDiffsImg);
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
                //鍵
                gimmick1();
                break;

        }
    }

    //鍵
    void gimmick1()
    {
        // 鍵フラグ確認
        if (placeFlagNo == 0)
        {
            // 鍵を使う
            if (GameObject.Find("ItemBoxes").GetComponent<ItemController>().selectedItemNo == 0)
            {
                SoundController.Instance.PlaySE("key-in1");
                // Unlike the pickup rooms, this checks selectedItemNo and then consumes the item
                // with itemUse.
                GameObject.Find("ItemBoxes").GetComponent<ItemController>().itemUse(0);
                // The field changes with the saved flag, so the next tap in this visit already
                // opens the numpad.
                placeFlagNo = 1;
                FlagController.Instance.saveFlag(placeNo , placeFlagNo);
                bgDiffs[0].SetActive(true);
                
            }
        }
        else if (placeFlagNo == 1)
        {
            // Values above 1 match neither branch, so the tap then does nothing.
            numpad.GetComponent<NumpadController>().numpadOpen(0);
        }
    }

}
