/*
 * Draws full-screen overlays with the immediate-mode GUI: a fade texture whose alpha moves on each
 * GUI call by fadeDir times fadeSpeed times delta time, and an optional red tint that rises toward
 * a low alpha while enabled.
 */
using UnityEngine;

public class Fading : MonoBehaviour {

    public Texture2D fadeOutTexture;
    public Texture2D redDotTexture;
  
    float alpha = 1.0f;
    float fadeDir = -1;
    float fadeSpeed = 1.8f;
    float fadeOutSpeed = 0.8f;

    float redAlpha = 0f;
    float redFadeDir = 0.02f;

    bool b_Fading = true;
    bool b_RedFading = false;

    int drawDepth = -1000;

    void OnGUI()
    {

        // Starting from alpha 1 with fadeDir -1, alpha falls by 1.8 per second and reaches 0 after
        // about 0.56 s, when the fade switches itself off; a positive direction climbs to 1 and
        // keeps drawing.
        if (b_Fading == true)
        {
            alpha += fadeDir * fadeSpeed * Time.deltaTime;
            alpha = Mathf.Clamp01(alpha);

            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
            GUI.depth = drawDepth;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);

            if (alpha <= 0)
            {
                SetFadeState(false);
            }
        }


        if (b_RedFading == true)
        {
            // Grows by 0.02 × 1.8 = 0.036 per second until it passes 0.1, about 2.8 s, then holds.
            if (redAlpha < 0.1f)
            {
                redAlpha += redFadeDir * fadeSpeed * Time.deltaTime;
                redAlpha = Mathf.Clamp01(redAlpha);
            }


            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, redAlpha);
            GUI.depth = drawDepth;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), redDotTexture);

        }

    }

    /// <summary>
    /// Changes direction only; if the fade has switched itself off, SetFadeState(true) is also
    /// needed for anything to draw.
    /// </summary>
    public float BeginFade(int direction)
    {
        fadeDir = direction;
        return (fadeOutSpeed);
    }

    public void SetFadeState(bool state)
    {
        b_Fading = state;
    }

    public void SetRedFadeState(bool state)
    {
        b_RedFading = state;

        if (state == false)
        {
            redAlpha = 0f;
        }
    }

    public void TimeAlert(float direction)
    {
        fadeDir = direction;
    }

}
