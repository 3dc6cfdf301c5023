using UnityEngine;
using System;

/// <summary>
/// Plain holder for one cat entry. The setters accept any value without checks.
/// </summary>
public class NekoData
{
	/// <summary>
	/// 猫データベースＩＤ
	/// </summary>
	int	dataId;

	/// <summary>
	/// レア度
	/// </summary>
	int rarity;

	/// <summary>
	/// 猫コード（見ても？？）
	/// </summary>
	string nekoId;

	/// <summary>
	/// 名前（日本語）
	/// </summary>
	string nekoName;

	/// <summary>
	/// サムネイル画像名
	/// </summary>
	string imgName;

	/// <summary>
	/// 画像
	/// </summary>
	Sprite nekoImg;

	/// <summary>
	/// 初めてサインした日
	/// </summary>
	DateTime firstDate;

	/// <summary>
	/// 知ってる猫数
	/// </summary>
	int nekoNum;

	/// <summary>
	/// 今回のサイン送信で取得された猫判定（NEW！）に使用
	/// </summary>
	bool thisTimeFlag;

	//-	機能	：パラメータの設定
	//-	入力	：パラメータ値
	//-	出力	：なし
	public void SetId( int i ){ dataId = i; }
	public int  GetId(){ return (dataId); }

	public void SetRarity( int i ){ rarity = i; }
	public int  GetRarity(){ return (rarity); }

	public void SetNekoId( string s ){ nekoId = s; }
	public string GetNekoId(){ return (nekoId); }

	public void SetNekoName( string s ){ nekoName = s; }
	public string GetNekoName(){ return (nekoName); }

	public void SetImgName( string s ){ imgName = s; }
	public string GetImgName(){ return (imgName); }

	public void SetNekoImg( Sprite sp ){ nekoImg = sp; }
	public Sprite GetNekoImg(){ return (nekoImg); }

	/// <summary>
	/// Until this is set, firstDate is DateTime.MinValue.
	/// </summary>
	public void SetFirstDate( DateTime i ){ firstDate = i; }
	public DateTime  GetFirstDate(){ return (firstDate); }

	public void SetNekoNum( int i ){ nekoNum = i; }
	public int  GetNekoNum(){ return (nekoNum); }

	//-	機能	：パラメータを文字列で返す(画面表示用)
	//-	入力	：なし
	//-	出力	：パラメータ取得した文字列
	public string GetFirstDateString(){ return (firstDate.ToString("yyyy年MM月dd日")); }

	/// <summary>
	/// Marks a cat gained by the current sign send, for the NEW! display.
	/// </summary>
	public void SetThisTimeFlag( bool flag ){ thisTimeFlag = flag; }
	public bool GetThisTimeFlag(){ return (thisTimeFlag); }
}
