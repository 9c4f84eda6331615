/*
 * Controls three overlaid sprites: a black cover, an on light and an off light. On() fades them
 * over time and sends OnScreen upwards when the cover is gone. SetLightPower sets the alphas
 * directly from a power value.
 */
using UnityEngine;
using System.Collections;

public class MenuLight : MonoBehaviour {
    public SpriteRenderer black;
    public SpriteRenderer onLight;
    public SpriteRenderer offLight;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void On()
    {
        StartCoroutine("ShowLight");
        Object.FindObjectOfType<SoundManager>().PlayMenuLight();
    }

    /// <summary>
    /// The black cover fades at half speed, about 2 seconds from alpha 1. The off light fades out
    /// first, and only then does the on light rise. OnScreen goes to any parent component that
    /// defines it.
    /// </summary>
    IEnumerator ShowLight()
    {
        Color blackColor = black.color;
        Color onColor = onLight.color;
        Color offColor = offLight.color;
        while (black.color.a > 0f)
        {
            blackColor.a -= Time.deltaTime / 2;
            if (offColor.a > 0f)
            {
                offColor.a -= Time.deltaTime;
            }
            else
            {
                onColor.a += Time.deltaTime;
            }
            black.color = blackColor;
            onLight.color = onColor;
            offLight.color = offColor;
            yield return null;
        }
        SendMessageUpwards("OnScreen");
    }

    /// <summary>
    /// Example: p 0.75 gives black 0.05, on 0.5 and off 0. p 0.25 gives black 0.55, on 0 and off
    /// 0.5. The on light is capped at 0.8.
    /// </summary>
    public void SetLightPower(float p)
    {
        Color bc = black.color;
        bc.a = 0.8f - p;
        black.color = bc;

        Color oc = onLight.color;
        if (p > 0.5f)
        {
            oc.a = (p - 0.5f) * 2;
            if (oc.a > 0.8f)
            {
                oc.a = 0.8f;
            }
        }
        else
        {
            oc.a = 0f;
        }
        onLight.color = oc;

        Color fc = offLight.color;
        if (p > 0.5f)
        {
            fc.a = 0f;
        }
        else
        {
            fc.a = 1f - p * 2;
        }
        offLight.color = fc;
    }
}
