/*
 * Shows a place that has only a background. StartPlace loads it, shows placeObjects and sets the
 * MoveBtn targets, and EndPlace clears and unloads it. doGimmick finds the tapped object's
 * tapAreas index as the other places do, but its only case does nothing, so taps here change no
 * state.
 */
using UnityEngine;

public class place14 : MonoBehaviour
{

    public int placeNo;
    public GameObject placeObjects;
    Sprite roombg;
    public GameObject background;
    public GameObject[] tapAreas;
    public GameObject leftMovePlaceNo, centerMovePlaceNo, rightMovePlaceNo;

    //初期準備
    public void InitialSetup() {
        placeObjects.SetActive (false);
    }

    //シーン開始時
    public void StartPlace() {
        roombg = Resources.Load<Sprite> ("roomBG/place14/place14");
        background.GetComponent<SpriteRenderer> ().sprite = roombg;

        placeObjects.SetActive (true);

        //移動先を指定
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);

    }

    //シーン終了時
    public void EndPlace() {
        placeObjects.SetActive (false);
        background.GetComponent<SpriteRenderer> ().sprite = null;
        // The renderer is cleared first, so it does not keep the sprite that is about to be
        // unloaded.
        Resources.UnloadAsset (roombg);
        Resources.UnloadUnusedAssets ();
    }

    //タップ時
    public void doGimmick (GameObject _obj) {
        // -1 stands for no tap area matching the tapped object's name.
        int no = -1;
        for (int i = 0; i < tapAreas.Length; i++) {
            if (tapAreas [i].name == _obj.name) {
                no = i;
            }
        }

        switch (no) {
        case 0:
            break;
        }
    }

}
