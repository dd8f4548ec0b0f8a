/*
 * Maps a drag on the object named sliderson to a knob position clamped to x between -38 and 38 and
 * to a sound-effect volume from 0 to 1, saved and applied at once. When a drag ends, the sound is
 * played so the chosen level can be heard.
 */
using System;
using UnityEngine;

[Serializable]
public class options_sliderSound : MonoBehaviour
{

    public Camera GO_CameraCam;
    public Vector3 genericGesture;
    public AudioSource soundEffect;

    public virtual void On_Drag(Gesture gesture)
    {
        if (gesture.pickObject)
        {
            var current = gesture.pickObject.name;
            if (current == "sliderson")
            {
                genericGesture = GO_CameraCam.ScreenToWorldPoint(new Vector3(gesture.position.x, gesture.position.y, 1f));
                var knobX = genericGesture.x;
                if (knobX < -38)
                {
                    knobX = -38;
                }
                if (knobX > 38)
                {
                    knobX = 38;
                }
                var knobPosition = transform.position;
                knobPosition.x = knobX;
                transform.position = knobPosition;
                var trackLength = 76f;
                var knobOffset = transform.position.x + 38f;
                // For example, x 19 gives (19 + 38) / 76 = 0.75.
                var volume = knobOffset / trackLength;
                PlayerPrefs.SetFloat("PPREF_SoundVolume", volume);
                // Unlike the music slider, the stored value is applied unscaled.
                soundEffect.volume = volume;
            }
        }
    }

    /// <summary>
    /// This has no pickObject or name check, so it plays after any drag that ends, not only drags
    /// on sliderson.
    /// </summary>
    public virtual void On_DragEnd(Gesture gesture)
    {
        soundEffect.audio.Play();
    }
}
