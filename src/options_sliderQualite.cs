/*
 * Turns the object named sliderqualite into a five-step quality selector that shares the qualite
 * field across its handlers. On_Drag clamps the knob to x between -38 and 38 and sets qualite from
 * where the knob lies. On_TouchUp then snaps the knob to that level's stop and saves the level.
 */
using System;
using UnityEngine;

[Serializable]
public class options_sliderQualite : MonoBehaviour
{
    public Camera GO_CameraCam;
    public Vector3 genericGesture;
    public int qualite;

    public virtual void Start()
    {
        // A release with no drag saves this level, so it starts as the saved one.
        qualite = PlayerPrefs.GetInt("PPREF_Qualite");
    }

    public virtual void On_Drag(Gesture gesture)
    {
        if (gesture.pickObject)
        {
            var current = gesture.pickObject.name;
            if (current == "sliderqualite")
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
                // The bands are below -29 for level 1, -28 to -11 for level 2, -10 to 11 for level
                // 3, 10 to 29 for level 4 and above 28 for level 5.
                if (transform.position.x < -29)
                {
                    qualite = 1;
                }
                // Where bands overlap, the later test wins: x 10.5 sets 3 and then 4, and x 28.5
                // sets 4 and then 5. An x from -29 to -28 or from -11 to -10 matches no band, so
                // qualite keeps the level from the previous drag step.
                if (transform.position.x > -28)
                {
                    if (transform.position.x < -11)
                    {
                        qualite = 2;
                    }
                    if (transform.position.x > -10)
                    {
                        if (transform.position.x < 11)
                        {
                            qualite = 3;
                        }
                        if (transform.position.x > 10)
                        {
                            if (transform.position.x < 29)
                            {
                                qualite = 4;
                            }
                            if (transform.position.x > 28)
                            {
                                qualite = 5;
                            }
                        }
                    }
                }
            }
        }
    }

    public virtual void On_TouchUp(Gesture gesture)
    {
        if (gesture.pickObject)
        {
            var current = gesture.pickObject.name;
            if (current == "sliderqualite")
            {
                // The stops are 19 units apart, from -38 for level 1 to 38 for level 5. A qualite
                // outside 1..5 matches no branch and leaves the knob where the drag left it. That
                // includes 0, which GetInt returns in Start when nothing has been saved yet.
                if (qualite == 1)
                {
                    var knobPosition = transform.position;
                    knobPosition.x = -38;
                    transform.position = knobPosition;
                }
                else if (qualite == 2)
                {
                    var knobPosition = transform.position;
                    knobPosition.x = -19;
                    transform.position = knobPosition;
                }
                else if (qualite == 3)
                {
                    var knobPosition = transform.position;
                    knobPosition.x = 0;
                    transform.position = knobPosition;
                }
                else if (qualite == 4)
                {
                    var knobPosition = transform.position;
                    knobPosition.x = 19;
                    transform.position = knobPosition;
                }
                else if (qualite == 5)
                {
                    var knobPosition = transform.position;
                    knobPosition.x = 38;
                    transform.position = knobPosition;
                }
                // Saved on every release of this slider. If no drag has set a level, the saved one
                // is stored again.
                PlayerPrefs.SetInt("PPREF_Qualite", qualite);
            }
        }
    }
}
