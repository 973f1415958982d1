/*
 * Runs a room with a one-time item pickup. StartPlace loads the background and the place27diff0
 * overlay into bgDiffs[0], shows the room and sets the move buttons. It then reads this room's
 * saved flag: when it is 0, the overlay and tap area 0 are shown. Tapping the area calls
 * ItemController.itemGet(11). When that returns true, the flag becomes 1 and is saved, and both
 * are hidden for this and later visits.
 */
using UnityEngine;

public class place27 : MonoBehaviour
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
    /// Copy of this room's saved flag, read in StartPlace and changed by gimmick1 along with the
    /// saved value.
    /// </summary>
    private int placeFlagNo;
    
    // ゲームシーンの初期設定で部屋を非表示に
    public void InitialSetup()
    {
        placeObjects.SetActive(false);
    }

    // 部屋へ移動
    public void StartPlace()
    {
        roombg = Resources.Load<Sprite>("roomBG/place27/place27");
        background.GetComponent<SpriteRenderer>().sprite = roombg;

        bgDiffsImg = Resources.Load<Sprite>("roomBG/place27/place27diff0");
        bgDiffs[0].GetComponent<SpriteRenderer>().sprite = bgDiffsImg;
        
        placeObjects.SetActive(true);
        //移動ボタン変更
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);

        placeFlagNo =FlagController.Instance.flagNo[placeNo];

        // Both start hidden and are shown only when the flag is 0, so any other saved value, not
        // just 1, leaves them off.
        tapAreas[0].SetActive(false);
        bgDiffs[0].SetActive(false);
        if (placeFlagNo == 0)
        {
            tapAreas[0].SetActive(true);
            bgDiffs[0].SetActive(true);
        }
        
    }


    public void EndPlace()
    {
        placeObjects.SetActive(false);

        background.GetComponent<SpriteRenderer>().sprite = null;
        Resources.UnloadAsset(roombg);
        bgDiffs[0].GetComponent<SpriteRenderer>().sprite = null;
        // Releases the overlay loaded in StartPlace after its renderer was emptied.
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
                // 教頭先生の机
                gimmick1();
                break;

        }
    }

    // 教頭先生の机
    void gimmick1()
    {
        if(placeFlagNo==0)
        {
            // itemGet's bool result gates the change: on false the flag stays 0 and the area stays
            // tappable for another try.
            if (GameObject.Find("ItemBoxes").GetComponent<ItemController>().itemGet(11))
            {
                // The field is updated with the saved flag, so a second tap in the same visit
                // fails the placeFlagNo==0 check.
                placeFlagNo = 1;
                FlagController.Instance.saveFlag(placeNo, placeFlagNo);
                bgDiffs[0].SetActive(false);
                tapAreas[0].SetActive(false);
            }
        }
    }

}
