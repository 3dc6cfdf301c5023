/*
 * Fades a RawImage's alpha up or down by a fixed step each frame and raises an end flag that the
 * caller polls and must clear itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeScript : MonoBehaviour {
	/// <summary>
	/// Alpha changes by this much per frame, so a full fade from 0 past 1 takes about 17 frames.
	/// </summary>
	const float FADE_SPEED = 0.06f; //フェードアウト/フェードインの速さ

	const int FADE_NON = 0;//何でもない
	const int FADE_OUT = 1;//フェードアウト
	const int FADE_IN = 2;//フェードイン

	int FadeState;//フェードの状態
	/// <summary>
	/// These flags stay true until reset through the setters, because starting a fade does not
	/// clear them.
	/// </summary>
	bool FadeOutEndFlag;//フェードアウトが終了したかどうか
	bool FadeInEndFlag;//フェードインが終了したかどうか

	public void StartFadeOut()//フェードアウト開始関数
	{
		FadeState =  FADE_OUT;
		gameObject.SetActive(true);
	}

	public void StartFadeIn()//フェードイン開始関数
	{
		FadeState =  FADE_IN;
		gameObject.SetActive(true );
	}

	// Update is called once per frame
	void Update () 
	{
		Color color =GetComponent<RawImage>().color;

		if(FadeState == FADE_OUT)
		{
			color.a += FADE_SPEED;
			
			// Clamp the overshoot back to 1 and return to idle, so Update stops changing alpha.
			if(color.a > 1.0f)
			{
				color.a = 1;
				FadeOutEndFlag = true;
				FadeState = FADE_NON;
			}
			
			GetComponent<RawImage>().color = color;
		}
		else if(FadeState == FADE_IN)
		{
			color.a -= FADE_SPEED;

			if(color.a < 0.0f)
			{
				color.a = 0;
				FadeInEndFlag = true;
				FadeState = FADE_NON;
			}
			
			GetComponent<RawImage>().color = color;
		}
	}
	
	public bool isFadeOutEndFlag()
	{
		return FadeOutEndFlag;
	}
	
	public bool isFadeInEndFlag()
	{
		return FadeInEndFlag;
	}
	
	public void SetFadeOutEndFlag(bool f)
	{
		FadeOutEndFlag = f;
	}
	
	public void SetFadeInEndFlag(bool f)
	{
		FadeInEndFlag = f;
	}
}
