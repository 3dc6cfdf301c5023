using UnityEngine;
using UnityEngine.UI;


public class Background : MonoBehaviour {

    // Use this for initialization
    void Start () {

        //アスペクト比に合わせる
        Vector2 scale = Camera.main.ViewportToWorldPoint(new Vector2(1, 1)) * 2;
        // Width is scaled against 7.2 world units and the height copies it, so the image keeps its
        // aspect ratio.
        scale.x /= 7.2f;
        scale.y = scale.x;
        transform.localScale = scale;
    }

    // Update is called once per frame
    void Update () {

    }
}
