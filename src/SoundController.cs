/*
 * Keeps one sound player that persists across scenes, reached through a lazily cached static
 * Instance. Awake adds one looping BGM source and 17 SE sources. Clips are chosen by name from the
 * BGM and SE arrays, and Update pushes the volume and mute settings in the shared SoundVolume to
 * every source each frame.
 */
using UnityEngine;

//サウンドの音量を格納するクラス
public class SoundVolume
{
    public bool Mute;   //サウンドのミュート

    public float BGM = 1.0f;    //BGMの音量
    public float SE = 1.0f;    //SEの音量

    public void Init()
    {
        BGM = 1.0f;
        SE = 1.0f;
        Mute = false;
    }
}

public class SoundController : MonoBehaviour
{
    public static SoundController Instance
    {
        get
        {
            // FindObjectOfType runs only while the cache is empty; if it finds nothing, a warning
            // is logged and null is returned.
            if (instance == null)
            {
                instance = (SoundController)FindObjectOfType(typeof(SoundController));

                if (instance == null)
                {
                    Debug.LogWarning(typeof(SoundController) + "is nothing");
                }
            }

            return instance;
        }
    }
    protected static SoundController instance;

    //オーディオソース
    private AudioSource BGMsource;  //BGM用
	private AudioSource[] SEsource = new AudioSource[17];

    public AudioClip[] BGM;	//BGM一覧
    public AudioClip[] SE;	//SE一覧

    public SoundVolume volume = new SoundVolume();

    void Awake()
    {
        //シーン遷移をしてもオブジェクトを破棄しない
        DontDestroyOnLoad(this.gameObject);

        //BGM用アタッチ
        BGMsource = this.gameObject.AddComponent<AudioSource>();
        BGMsource.loop = true;

        //SE用アタッチ
		for (int i = 0; i < SEsource.Length; i++)
		{
			SEsource [i] = this.gameObject.AddComponent<AudioSource> ();
		}
    }

    void Update()
    {
        //ボリューム
        //ミュート更新
        BGMsource.mute = volume.Mute;
		// Update overwrites each source's mute and volume every frame, so values set on these
		// sources anywhere else do not last.
		foreach (AudioSource source in SEsource)
		{
			source.mute = volume.Mute;
		}
        //音量の更新
        BGMsource.volume = volume.BGM;
		foreach (AudioSource source in SEsource)
		{
			source.volume = volume.SE;
		}
    }

    //BGM再生
    public void PlayBGM(string _name)
    {
        //BGMリストの数だけ
        for (int i = 0; i < BGM.Length; i++)
        {
            // A request for the clip already loaded does not restart it, and an unknown name
            // changes nothing; the first new match stops the old track before the new one plays.
            if (BGM[i] != null)
            {
                //指定したクリップの名前がリストの中に存在した場合
                if (BGM[i].name == _name && BGMsource.clip != BGM[i])
                {
                    //クリップを入れて再生
                    BGMsource.Stop();
                    BGMsource.clip = BGM[i];
                    BGMsource.Play();
                    return;
                }
            }
        }
    }

    //BGM終了
    public void StopBGM()
    {
        BGMsource.Stop();
        // Clearing the clip lets a later PlayBGM with the same name start it again, since PlayBGM
        // skips a clip that is already assigned.
        BGMsource.clip = null;
    }

    //BGM一時停止
    public void PauseBGM()
    {
        BGMsource.Pause();
    }

    //SE再生
    public void PlaySE(string _name)
    {
        //SEリストの数だけ	
        for (int i = 0; i < SE.Length; i++)
        {
            if (SE[i] != null)
            {
                //指定したクリップの名前がリストの中に存在した場合
                if (SE[i].name == _name)
                {
                    //空いているクリップに入れて再生
                    foreach (AudioSource source in SEsource)
                    {
                        // Only an idle source is used, so with all 17 busy the effect is dropped.
                        // Example: three overlapping PlaySE calls take sources 0, 1 and 2.
                        if (!source.isPlaying)
                        {
                            source.clip = SE[i];
                            source.Play();
                            return;
                        }
                    }
                }
            }
        }
    }
    //SE終了
    public void StopSE()
    {
        foreach (AudioSource source in SEsource)
        {
            source.Stop();
            source.clip = null;
        }
    }
}
