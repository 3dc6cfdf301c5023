/*
 * Builds a centred row of glyph images from a string, with each character drawn by one of the
 * pooled m_fontObject images spaced FONT_WIDTH apart. Unused images are hidden. Start loads the
 * sprite sheet from Resources. SetFontColor only stores a colour, which the next SetFontObject
 * call applies.
 */
using UnityEngine;
using UnityEngine.UI;
public class FontSprite : MonoBehaviour
{
    //フォント位置調整用.
    private const int FONT_WIDTH = 80;
    public GameObject[] m_fontObject;
    public Sprite[] m_reportSprite;
    private string[] correctString = {"天", "晴", "重", "ね", "な", "ら", "ず", "！", "一", "二", "三", "四", "五", "六", "七", "八", "九", "〇"};
    private Color fontColor = new Color(0f, 0f, 0f, 1f);
    void Start()
    {
        m_reportSprite = Resources.LoadAll<Sprite>("Texture/36-appare-font01");
    }

    //スプライト数字の設定.
    public void SetFontObject(string font)
    {
        int tFontLength = font.Length;
        // Centres the row on x = 0. For 3 characters, 3/2*80 = 80, so the offset is -80 and the
        // glyphs sit at -80, 0 and 80. For 4 characters, -160 plus 40 gives -120, so they sit at
        // -120, -40, 40 and 120.
        int tFontOffset = tFontLength / 2 * FONT_WIDTH * -1;
        if ((tFontLength % 2) == 0)
        {
            tFontOffset += (FONT_WIDTH / 2);
        }
        //フォントの色を設定.
        for (int i = 0; i < m_fontObject.Length; i++)
        {
            m_fontObject[i].GetComponent<Image>().color = fontColor;
            //数字分のみ表示.
            if (i < tFontLength)
            {
                //表示させる
                m_fontObject[i].SetActive(true);
                //位置調整.
                m_fontObject[i].transform.localPosition = new Vector3(tFontOffset + (i * FONT_WIDTH), 0.0f, 0.0f);

                //フォント数字参照
                for (int n = 0; n < correctString.Length; n++)
                {
                    //数字に当てはまると.
                    if (correctString[n].Equals(font[i].ToString()))
                    {
                        // The character's index in correctString picks the sprite, so both arrays
                        // must keep the same order. A character with no match keeps the sprite the
                        // object already had.
                        m_fontObject[i].GetComponent<Image>().sprite = m_reportSprite[n];
                        break;
                    }
                }

            }
            else
            {
                m_fontObject[i].SetActive(false);
            }
        }

    }

    public void SetFontColor( float cr, float cg, float cb, float ca)
    {
        // Channels are given on a 0–255 scale and divided down to Unity's 0–1 range.
        fontColor = new Color( cr/255.0f, cg/255.0f, cb/255.0f, ca/255.0f);
    }

}
