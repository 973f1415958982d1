/*
 * Plays one sound effect at a time through a single AudioSource, with fades driven frame by frame
 * in Update. Awake stores this GameObject in a static field so the static methods can reach the
 * instance, and clips are looked up by name in SoundController.Instance.SE. FadeOutSE and FadeInSE
 * start playback and set a flag that Update uses to ramp the volume after an optional delay.
 * LoopSE starts a looping clip only when no clip is assigned, and SEend stops playback and clears
 * the clip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SEController : MonoBehaviour {

	private static GameObject obj;

	private AudioSource SEsource;

	private float endTime;
	private float currentTime;
	private float delayTime;
	private float fadeTime;
	private bool FadeStart;
	private bool FadeInStart;

	void Awake()
	{
		// Because obj is static, a later Awake of another SEController replaces the instance that
		// every static method targets.
		obj = this.gameObject;
		obj.GetComponent<SEController>().SEsource = this.gameObject.GetComponent<AudioSource>();
	}

	public static void FadeOutSE(string _name, float _endTime, float _delayTime)
	{
		for (int i = 0; i < SoundController.Instance.SE.Length; i++)
		{
			if (SoundController.Instance.SE[i] != null)
			{
				// There is no break, so when names repeat the last match wins; when nothing
				// matches, the previous clip stays and is played.
				if (SoundController.Instance.SE[i].name == _name)
				{
					obj.GetComponent<SEController>().SEsource.clip = SoundController.Instance.SE[i];
				}
			}
		}
		obj.GetComponent<SEController>().endTime = _endTime;
		obj.GetComponent<SEController>().SEsource.Play();
		obj.GetComponent<SEController>().currentTime = 0;
		obj.GetComponent<SEController>().delayTime = _delayTime;
		obj.GetComponent<SEController>().FadeStart = true;
		obj.GetComponent<SEController>().FadeInStart = false;
		obj.GetComponent<SEController>().SEsource.loop = false;
		obj.GetComponent<SEController>().SEsource.volume = 1;
	}

	//オーバーロード
	public static void FadeOutSE(string _name, float _endTime)
	{
		FadeOutSE(_name, _endTime, 0);
	}


	//SEをフェードインさせるメソッド
	public static void FadeInSE(string _name, float _fadeTime)
	{
		FadeInSE(_name, _fadeTime, 0);
	}
	public static void FadeInSE(string _name, float _fadeTime, float _delayTime)
	{
		for (int i = 0; i < SoundController.Instance.SE.Length; i++)
		{
			if (SoundController.Instance.SE[i] != null)
			{
				if (SoundController.Instance.SE[i].name == _name)
				{
					obj.GetComponent<SEController>().SEsource.clip = SoundController.Instance.SE[i];
				}
			}
		}
		obj.GetComponent<SEController>().fadeTime = _fadeTime;
		obj.GetComponent<SEController>().SEsource.Play();
		obj.GetComponent<SEController>().currentTime = 0;
		obj.GetComponent<SEController>().delayTime = _delayTime;
		obj.GetComponent<SEController>().FadeInStart = true;
		obj.GetComponent<SEController>().FadeStart = false;
		obj.GetComponent<SEController>().SEsource.loop = false;
		obj.GetComponent<SEController>().SEsource.volume = 0;
	}

	public static void LoopSE(string _name, float _volume)
	{
		// When a clip is already set, only its volume changes, even if _name names a different
		// clip; SEend clears the clip so the next call can start a new loop.
		if (obj.GetComponent<SEController>().SEsource.clip == null)
		{
			for (int i = 0; i < SoundController.Instance.SE.Length; i++)
			{
				if (SoundController.Instance.SE[i] != null)
				{
					if (SoundController.Instance.SE[i].name == _name)
					{
						obj.GetComponent<SEController>().SEsource.clip = SoundController.Instance.SE[i];
					}
				}
			}
			obj.GetComponent<SEController>().SEsource.volume = _volume;
			obj.GetComponent<SEController>().SEsource.loop = true;
			obj.GetComponent<SEController>().SEsource.Play();
		}
		else
		{
			obj.GetComponent<SEController>().SEsource.volume = _volume;
		}
	}

	public static void SEend()
	{
		obj.GetComponent<SEController>().SEsource.Stop();
		obj.GetComponent<SEController>().SEsource.clip = null;
	}

	void Update()
	{

		if (FadeStart)
		{
			if(delayTime > 0)
			{
				delayTime -= Time.deltaTime;
			}
			else{
				currentTime += Time.deltaTime;
				if (currentTime > endTime)
				{
					currentTime = endTime;
				}
				// Example: with endTime 2, after 0.5 s of fading the volume is Lerp(1, 0, 0.25) =
				// 0.75. Clamping currentTime to endTime above lets the equality test below end the
				// fade.
				SEsource.volume = Mathf.Lerp(1, 0, currentTime / endTime);
				if (currentTime == endTime)
				{
					FadeStart = false;
					SEend();
				}
			}
		}

		// Fade-in shares currentTime and delayTime with fade-out, so starting one stops the other.
		if (FadeInStart)
		{
			if (delayTime > 0)
			{
				delayTime -= Time.deltaTime;
			}
			else
			{
				currentTime += Time.deltaTime;
				if (currentTime > fadeTime)
				{
					currentTime = fadeTime;
				}
				SEsource.volume = Mathf.Lerp(0, 1, currentTime / fadeTime);
				if (currentTime == fadeTime)
				{
					FadeInStart = false;
				}
			}
		}
	}
}
