/*
 * Moves one horizontal page panel. Finger drags shift it directly within its bounds, while
 * SetAutoMove and SetFlickMove set a goal x that Update approaches by a fixed step per frame. On
 * reaching the goal, Update snaps to it, calls OnAutoMoveEnd and clears sliderFlick; until then a
 * touch-end snap is refused. Pages lie at x 0, -width, -2*width and so on, down to pageMoveMin.
 */
using UnityEngine;
using UnityEngine.UI;  //Imageコンポーネントを使用する場合追加

public class NekoScroll : MonoBehaviour {
	//--定義分---
	private const float AUTOMOVE_ADD = 50.0f;	//---自動移動速度
	// イベント宣言
	public delegate void AutoMoveEnd();
		public AutoMoveEnd OnAutoMoveEnd;

	//--スワイプ移動用変数--
	private static Vector3 swipeStartPos;

	private float pageMoveMin;				//--横移動最小値（pageNum * PageWidth）
	private float PageWidth =720.0f;					//--画像の幅
	
	private float sliderAutoGoal;
	private float sliderAutoAdd;
	private bool sliderAutoMove;
	private bool sliderFlick;

	// Update
	void Update () {
		// The step is in units per frame and is not scaled by time: moving from -300 to a goal of
		// 0 at +50 takes six frames.
		if (sliderAutoMove) {
			Vector3 position = gameObject.transform.localPosition;
			Vector3 sliderAutoMovePosition = new Vector3(sliderAutoAdd, 0.0f, 0.0f);
			position += sliderAutoMovePosition;
			gameObject.transform.localPosition = position;
			if(sliderAutoAdd<=0 && position.x<= sliderAutoGoal || sliderAutoAdd>=0 && position.x>= sliderAutoGoal){
				position.x = sliderAutoGoal;
				gameObject.transform.localPosition = position;
				sliderAutoMove = false;
				sliderAutoAdd = 0;
				if(OnAutoMoveEnd!=null){
					OnAutoMoveEnd();
				}
				sliderFlick =false;
			}
		}
	}
	
	//---横スクロールの演算処理
	public void MoveCatList(CustomInput input){
		Debug.Log("MoveCatList()");
		float dx = input.DeltaPosition.x;
		Vector3 gameMainPos = gameObject.transform.localPosition;
		//---左端右端の判定用
		if(dx>0 && gameMainPos.x>=0){
			gameMainPos.x = 0;
			gameObject.GetComponent<RectTransform>().transform.localPosition = gameMainPos;
		}
		else if(dx<0 && pageMoveMin >= gameMainPos.x){
			gameMainPos.x = pageMoveMin;
			gameObject.GetComponent<RectTransform>().transform.localPosition = gameMainPos;
		}
		else{
			Vector3 add = new Vector3(dx,0.0f,0.0f);
			RectTransform rt = gameObject.GetComponent<RectTransform>();
			rt.position += add;
		}
	}
	
	public void SetPageWidth(float num){
		PageWidth = num;
	}
	
	public void SetCulPageMoveMin(int num,float pWidth){
		PageWidth = pWidth;
		// 3 pages of width 720 give -1440.
		pageMoveMin = PageWidth* (num-1)*(-1);
	}
	
	//--オートスクロールをセットする
	public void SetAutoMove(int nowPage){
		if (sliderFlick) {
			Debug.Log("SetAutoMove(" + nowPage + ")  return");
			return;
		}
		Vector3 gamePos = gameObject.transform.localPosition;
		// Rounds to the nearest page by counting half pages. With width 720, x -1000 gives -2.78,
		// truncated to 2 half pages, so page 1 and goal -720. x -1100 gives 3 half pages, which is
		// odd, so page 2 and goal -1440. The nowPage argument is only logged.
		int px = (int)(gamePos.x / (PageWidth/2));
		//---余りの計算をするときに＋値が分からなくなるので
		Debug.Log("SetAutoMove()  " + gamePos.x + " / " + (PageWidth/2) +" = " + px);
		if(px<0)px*=(-1);
		int newPage = px/2;
		if(px%2!=0)newPage+=1;
		Debug.Log("SetAutoMove()  nowPage:" + nowPage + "   px:" + px + "  newPage:" + newPage );
		sliderAutoGoal = PageWidth * newPage *(-1);
		sliderAutoAdd = AUTOMOVE_ADD;
		// The step direction points from the current x toward the goal.
		if(gamePos.x >= sliderAutoGoal){
			sliderAutoAdd = AUTOMOVE_ADD*(-1);
		}
		sliderAutoMove = true;
		Debug.Log("SetAutoMove()  " + gamePos.x + " / " + (PageWidth/2) +" = " + px);
	}
	
	public void SetFlickMove(int move,int oldPage){
		if (sliderFlick) {
			return;
		}
		// The goal is one page from oldPage in the flick direction, clamped to 0 and pageMoveMin;
		// page 2 with move -1 gives -2160 before clamping. With move 0 the step is 0, and Update's
		// check then snaps to the goal on the next frame.
		sliderAutoGoal = PageWidth * oldPage *(-1);
		sliderAutoGoal = sliderAutoGoal + (PageWidth*move);
		Debug.Log("SetAutoMove()  move:" + move +  "  sliderAutoGoal:" + sliderAutoGoal);
		if (sliderAutoGoal > 0) {
			sliderAutoGoal = 0;
		} else if (sliderAutoGoal < pageMoveMin) {
			sliderAutoGoal = pageMoveMin;
		}
		sliderAutoAdd = AUTOMOVE_ADD*2*move;
		sliderAutoMove = true;
		sliderFlick = true;
	}
	
	public void SetSwipeStartPos(Vector3 pos){
		swipeStartPos = pos;
		Debug.Log("SetSwipeStartPos:" + swipeStartPos);
	}
	
	
	public int CheckSwipePosition(Vector3 pos){
		Debug.Log("CheckSwipePosition() " + pos + " - " + swipeStartPos);
		int num =0;
		// Returns 1 when the point is right of the start, -1 when left, and 0 when level.
		if (pos.x - swipeStartPos.x > 0) {
			num = 1;
		} else if (pos.x - swipeStartPos.x < 0) {
			num = -1;
		}
		return num;
	}



}
