/*
 * Awake restores one saved item number per box, with the box count taken from itemBoxes, and then
 * draws the boxes. itemGet fills the first empty box, itemUse clears boxes and the selection, and
 * selectBox changes the selection. Every content change is saved to PlayerPrefs under itemBoxN and
 * redrawn through showBoxes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Item boxes. Each box holds one item number, or -1 when empty; the boxes are saved in
/// PlayerPrefs and restored when the game scene opens. selectedItemNo is -1 when nothing is
/// selected.
/// </summary>
public class ItemController : MonoBehaviour
{
    public Image[] itemBoxes;

    public int selectedItemNo = -1;

    private int selectedBoxNo = -1;

    private int[] boxItemNo;

    void Awake()
    {
        //セーブデータからアイテムボックスを復元
        boxItemNo = new int[itemBoxes.Length];
        for (int i = 0; i < boxItemNo.Length; i++)
        {
            boxItemNo[i] = PlayerPrefs.GetInt("itemBox" + i, -1);
        }
        showBoxes();
    }

    //アイテム取得：空いている最初のボックスに入れる。全部埋まっていればfalse
    public bool itemGet(int _no)
    {
        for (int i = 0; i < boxItemNo.Length; i++)
        {
            if (boxItemNo[i] == -1)
            {
                boxItemNo[i] = _no;
                saveBoxes();
                showBoxes();
                return true;
            }
        }
        return false;
    }

    //アイテム使用：そのアイテムのボックスを空にして選択を解除
    public void itemUse(int _no)
    {
        for (int i = 0; i < boxItemNo.Length; i++)
        {
            if (boxItemNo[i] == _no)
            {
                // Every box holding this number is cleared, not only the first one.
                boxItemNo[i] = -1;
            }
        }
        selectedItemNo = -1;
        selectedBoxNo = -1;
        saveBoxes();
        showBoxes();
    }

    //ボックスをタップ：そのボックスのアイテムを選択。空のボックスなら選択解除
    public void selectBox(int _val)
    {
        // Example: if box 2 holds item 5, the selection becomes item 5 in box 2. An empty box sets
        // both to -1. An index outside the boxes throws.
        selectedItemNo = boxItemNo[_val];
        selectedBoxNo = selectedItemNo == -1 ? -1 : _val;
        showBoxes();
    }

    private void saveBoxes()
    {
        for (int i = 0; i < boxItemNo.Length; i++)
        {
            PlayerPrefs.SetInt("itemBox" + i, boxItemNo[i]);
        }
        PlayerPrefs.Save();
    }

    //選択中のボックスは選択中の画像で表示
    private void showBoxes()
    {
        for (int i = 0; i < boxItemNo.Length; i++)
        {
            if (boxItemNo[i] == -1)
            {
                itemBoxes[i].sprite = null;
            }
            else if (i == selectedBoxNo)
            {
                // Item 5 in the selected box loads "itemImg/item5select".
                itemBoxes[i].sprite = Resources.Load<Sprite>("itemImg/item" + boxItemNo[i] + "select");
            }
            else
            {
                itemBoxes[i].sprite = Resources.Load<Sprite>("itemImg/item" + boxItemNo[i]);
            }
        }
    }
}
