/*
 * A static coroutine to pass to StartCoroutine: it alternates a renderer between white and
 * flickerColor until the duration has passed, then leaves it white.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MMImage : MonoBehaviour {
    public static IEnumerator Flicker(Renderer renderer, Color flickerColor, float flickerSpeed, float flickerDuration)
    {
        // The colour is reset to white, not to the colour the material had before the flicker.
        Color initialColor = Color.white;
        float flickerStop = Time.time + flickerDuration;

        // The time is checked only after each full white-then-colour cycle, so speed 0.05 and
        // duration 0.1 run one cycle of about 0.1 seconds, and a longer speed can overrun the
        // duration.
        while (Time.time < flickerStop)
        {
            // Reading renderer.material gives this renderer its own material instance, so other
            // objects sharing the material are unaffected.
            renderer.material.color = initialColor;
            yield return new WaitForSeconds(flickerSpeed);
            renderer.material.color = flickerColor;
            yield return new WaitForSeconds(flickerSpeed);
        }
        renderer.material.color = initialColor;
    }
}
