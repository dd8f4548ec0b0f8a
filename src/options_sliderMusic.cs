/*
 * Turns a horizontal drag on the object named slidermusic into a knob position clamped to x
 * between -38 and 38, and maps that position to a music volume from 0 to 1 that is saved and
 * applied at once.
 */
using System;
using UnityEngine;

[Serializable]
public class options_sliderMusic : MonoBehaviour
{

    public Camera GO_CameraCam;
    public Vector3 genericGesture;
    public AudioSource enceinte;

    public virtual void On_Drag(Gesture gesture)
    {
        if (gesture.pickObject)
        {
            var current = gesture.pickObject.name;
            if (current == "slidermusic")
            {
                // Depth 1 places the touch point one unit in front of the camera, and only its x
                // is used.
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
                // The 76-unit track maps onto 0..1: x -38 gives 0, x 0 gives 0.5 and x 38 gives 1.
                var volume = knobOffset / trackLength;
                PlayerPrefs.SetFloat("PPREF_MusicVolume", volume);
                // The speaker gets two thirds of the saved value, so a full slider stores 1 but
                // plays at about 0.667.
                enceinte.volume = volume / 1.5f;
            }
        }
    }
}
