using UnityEngine;

/// <summary>
/// Holds the game's flags 0 to 61. Every flag is loaded from PlayerPrefs when the game scene
/// starts, and saveFlag keeps a change at once.
/// </summary>
public class FlagController : MonoBehaviour
{
    public static FlagController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (FlagController)FindObjectOfType(typeof(FlagController));

                if (instance == null)
                {
                    Debug.LogWarning(typeof(FlagController) + "is nothing");
                }
            }

            return instance;
        }
    }
    protected static FlagController instance;

    //フラグ一覧
    public int[] flagNo = new int[62];

    void Awake()
    {
        //セーブデータからフラグを読み込む
        for (int i = 0; i < flagNo.Length; i++)
        {
            flagNo[i] = PlayerPrefs.GetInt("flagNo" + i, 0);
        }
    }

    //フラグをセットしてすぐにセーブ
    public void saveFlag(int _no, int _val)
    {
        flagNo[_no] = _val;
        PlayerPrefs.SetInt("flagNo" + _no, _val);
        PlayerPrefs.Save();
    }
}
