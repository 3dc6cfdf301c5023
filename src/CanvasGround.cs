/*
 * Sizes a canvas RectTransform to a 720 by 1280 layout scaled to the camera's view.
 */
using UnityEngine;
using UnityEngine.UI;


public class CanvasGround : MonoBehaviour {

    // Use this for initialization
    void Start () {

        //アスペクト比に合わせる
        Vector2 scale = Camera.main.ViewportToWorldPoint(new Vector2(1, 1)) * 2;
        scale.x /= 5.625f;
        scale.y /= 10f;
        // Using scale.x for both axes keeps the 720:1280 shape.
        scale.y = scale.x;
        RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
        // For a top-right viewport corner at (3.6, 6.4), scale.x is 7.2 / 5.625 = 1.28, giving
        // 921.6 by 1638.4.
        float width  = 720  * scale.x;
        float height = 1280 * scale.y;
        rectTransform.sizeDelta = new Vector2(width, height);
    }

    //static関数　キャンバスサイズをカメラのスケールにする処理
    public static Vector2 GetCameraCanvasScale() {
        Vector2 scale = Camera.main.ViewportToWorldPoint(new Vector2(1, 1)) * 2;

        return scale;
    }
}
