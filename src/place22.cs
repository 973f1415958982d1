/*
 * Runs one room of the game scene. InitialSetup hides the room's objects. StartPlace puts this
 * room's background sprite on the shared background renderer, shows the objects and passes the
 * three move targets to the MoveBtnController on the MoveBtn object. EndPlace hides the room again
 * and releases the sprite. Taps arrive through doGimmick, which turns the touched object into a
 * tapAreas index.
 */
using UnityEngine;

public class place22 : MonoBehaviour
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
        roombg = Resources.Load<Sprite>("roomBG/place22/place22");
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
        // roombg is the sprite StartPlace loaded, so this relies on StartPlace having run first in
        // the same visit; the renderer was cleared just above.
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
            // Matching is by name and the loop never stops early, so with duplicate names the last
            // index wins; with no match eventNo stays -1, no case fires and the tap does nothing.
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

        }
    }

    //①扇風機
    void gimmick1()
    {
    }

}
