/*
 * Controls one room of the game scene. Its objects start hidden through InitialSetup. StartPlace
 * loads its background from Resources, shows the objects and hands the MoveBtnController this
 * room's three move targets. EndPlace hides the objects and unloads the background. Touches come
 * in through doGimmick, which turns the object into a tapAreas index and dispatches index 0.
 */
using UnityEngine;

public class place26 : MonoBehaviour
{
    // 部屋の番号
    public int placeNo = 0;

    // 部屋に表示するオブジェクト
    public GameObject placeObjects = null;

    // 部屋の背景をスプライトリソースから取得するための変数
    private Sprite roombg;

    // Canvasの背景
    public GameObject background = null;

    // タップエリア
    public GameObject[] tapAreas;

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
        roombg = Resources.Load<Sprite>("roomBG/place26/place26");
        background.GetComponent<SpriteRenderer>().sprite = roombg;
        
        
        placeObjects.SetActive(true);
        //移動ボタン変更
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);
    }


    public void EndPlace()
    {
        placeObjects.SetActive(false);

        background.GetComponent<SpriteRenderer>().sprite = null;
        // Unloading roombg only makes sense after StartPlace filled it, so this expects the
        // StartPlace/EndPlace pairing; the background renderer no longer refers to it.
        Resources.UnloadAsset(roombg);
        Resources.UnloadUnusedAssets();
    }

    // ギミック
    public void doGimmick(GameObject _obj)
    {
        //タッチしたオブジェクトとタップエリアの配列番号を紐づけ
        int eventNo = -1;
        for (int i = 0; i < tapAreas.Length; i++)
        {
            // String equality on names decides the match. Later matches overwrite earlier ones,
            // and when nothing matches the -1 that remains hits no case.
            if (tapAreas[i].name == _obj.name)
            {
                eventNo = i;
            }

        }


        switch (eventNo)
        {

            case 0:
                // 尺定規
                gimmick1();
                break;

        }
    }

    //尺定規
    void gimmick1()
    {
    }

}
