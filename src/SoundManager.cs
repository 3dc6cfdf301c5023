/*
 * Plays background music and sound effects from clips under Resources/Sound, using two
 * AudioSources on one object kept across scene loads. Awake creates both sources, so play calls
 * need it to have run; a second instance destroys its object instead.
 */
using UnityEngine;

/// <summary>
/// BGMとSEを再生します。シーンをまたいで残ります
/// 音は Resources の Sound フォルダから読み込みます
/// </summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager> {

	private const string PASS_SOUND = "Sound/";

	private AudioSource bgmSource;
	private AudioSource seSource;

	void Awake(){
		// シーン読み込みで増えた2つ目は破棄する
		if(this != Instance){
			Destroy(this.gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		bgmSource = gameObject.AddComponent<AudioSource>();
		seSource = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// BGMを再生します。ループするかは GlobalData.GetLoopBGMFlag で決まります
	/// </summary>
	public void PlayBGM(string title){
		bgmSource.Stop();
		bgmSource.clip = Resources.Load<AudioClip>(PASS_SOUND + title);
		bgmSource.loop = GlobalData.GetLoopBGMFlag(title);
		bgmSource.Play();
	}

	/// <summary>
	/// SEを一度だけ再生します
	/// </summary>
	public void PlaySE(string title){
		seSource.clip = Resources.Load<AudioClip>(PASS_SOUND + title);
		// PlayOneShot lets effects overlap rather than replacing the one playing.
		seSource.PlayOneShot(seSource.clip);
	}

	public void StopBGM(){
		bgmSource.Stop();
	}

	public void StopSE(){
		seSource.Stop();
	}
}
