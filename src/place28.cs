/*
 * Runs a room where one item can be taken once. StartPlace loads the background and the
 * place28diff0 overlay, shows the room and sets the move buttons. It then shows the overlay and
 * tap area 0 only when this room's saved flag is 0. Tapping the area asks
 * ItemController.itemGet(0) for the item. On success, the flag is set to 1, saved through
 * FlagController, and the overlay and area are hidden.
 */
using UnityEngine;

public class place28 : MonoBehaviour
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
    /// Mirrors flagNo[placeNo]: loaded in StartPlace and updated in gimmick1 together with the
    /// saved copy.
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
        roombg = Resources.Load<Sprite>("roomBG/place28/place28");
        background.GetComponent<SpriteRenderer>().sprite = roombg;

        bgDiffsImg = Resources.Load<Sprite>("roomBG/place28/place28diff0");
        bgDiffs[0].GetComponent<SpriteRenderer>().sprite = bgDiffsImg;
        
        placeObjects.SetActive(true);
        //移動ボタン変更
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);

        placeFlagNo =FlagController.Instance.flagNo[placeNo];

        // Hidden by default and shown only for flag 0, so values like 1 or 2 both keep the overlay
        // and area off.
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
        // The overlay sprite from StartPlace is unloaded after its renderer lets go of it.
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
                // 水
                gimmick1();
                break;

        }
    }

    // 水
    void gimmick1()
    {
        if(placeFlagNo==0)
        {
            // When itemGet returns false nothing changes, so the same tap can be retried later.
            if (GameObject.Find("ItemBoxes").GetComponent<ItemController>().itemGet(0))
            {
                // Setting the field as well as the saved flag makes any further tap during this
                // visit skip the pickup.
                placeFlagNo = 1;
                FlagController.Instance.saveFlag(placeNo, placeFlagNo);
                bgDiffs[0].SetActive(false);
                tapAreas[0].SetActive(false);
            }
        }
    }

}
