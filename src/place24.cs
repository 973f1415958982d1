/*
 * Runs a room with one overlay sprite and two tap states. StartPlace loads the background and the
 * place24diff0 overlay into bgDiffs[0], shows the room and sets the move buttons. It then resets
 * to the first state: overlay hidden, tap areas 0, 1 and 3 on, area 2 off. Tapping area 1 switches
 * to the second state, with the overlay shown and only area 2 on, and tapping area 2 switches
 * back. Areas 0 and 3 ask GamesceneController to move to places 20 and 19.
 */
using UnityEngine;

public class place24 : MonoBehaviour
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
    
    // ゲームシーンの初期設定で部屋を非表示に
    public void InitialSetup()
    {
        placeObjects.SetActive(false);
    }

    // 部屋へ移動
    public void StartPlace()
    {
        roombg = Resources.Load<Sprite>("roomBG/place24/place24");
        background.GetComponent<SpriteRenderer>().sprite = roombg;

        bgDiffsImg = Resources.Load<Sprite>("roomBG/place24/place24diff0");
        bgDiffs[0].GetComponent<SpriteRenderer>().sprite = bgDiffsImg;
        
        placeObjects.SetActive(true);
        //移動ボタン変更
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);
        // The state is reset on every visit and nothing here is saved to FlagController, so
        // leaving in the second state still reopens in the first.
        bgDiffs[0].SetActive(false);

        //OFF to ON
        // 移動ボタン群
        tapAreas[0].SetActive(true);
        tapAreas[1].SetActive(true);
        // 邪魔な消しゴム
        tapAreas[2].SetActive(false);
        // 灰色の消しゴム
        tapAreas[3].SetActive(true);
        
    }


    public void EndPlace()
    {
        placeObjects.SetActive(false);

        background.GetComponent<SpriteRenderer>().sprite = null;
        Resources.UnloadAsset(roombg);
        bgDiffs[0].GetComponent<SpriteRenderer>().sprite = null;
        // bgDiffsImg holds the single overlay sprite from StartPlace; each renderer is emptied
        // before its sprite is unloaded.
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
                //①左移動ボタン
                gimmick1();
                break;

            case 1:
                //②右移動ボタン
                gimmick2();
                break;

            case 2:
                //③邪魔な消しゴム
                gimmick3();
                break;

            case 3:
                //④灰色の消しゴム
                gimmick4();
                break;

        }
    }

    //①左移動ボタン
    void gimmick1()
    {
            // Moves to place 20 by number through the GamesceneController object found by name.
            GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(20);
    }

    //②右移動ボタン
    void gimmick2()
    {
        //OFF to ON
        //邪魔な消しゴム
        bgDiffs[0].SetActive(true);
        // 移動ボタン群
        tapAreas[0].SetActive(false);
        // Area 3 goes off along with 0 and 1, so while the overlay is up doGimmick can reach only
        // gimmick3.
        tapAreas[1].SetActive(false);
        // 邪魔な消しゴム
        tapAreas[2].SetActive(true);
        // 灰色の消しゴム
        tapAreas[3].SetActive(false);
    }

    //③邪魔な消しゴム
    void gimmick3()
    {
        //ON to OFF
        //邪魔な消しゴム
        bgDiffs[0].SetActive(false);
        // 移動ボタン群
        tapAreas[0].SetActive(true);
        // This is the exact reverse of gimmick2 and the same set StartPlace applies, which keeps
        // the two states consistent however the room was left.
        tapAreas[1].SetActive(true);
        // 邪魔な消しゴム
        tapAreas[2].SetActive(false);
        // 灰色の消しゴム
        tapAreas[3].SetActive(true);

    }

    //④灰色の消しゴム
    void gimmick4()
    {
        // 右に戻る
        GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(19);
    }

}
