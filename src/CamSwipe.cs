using UnityEngine;
using System.Collections.Generic;

public class CamSwipe : MonoBehaviour
{
    List<Vector3> touchPositions = new List<Vector3>();

    Vector3 fp;   //First touch position
    Vector3 lp;   //Last touch position
    float dragDistance;  //minimum distance for a swipe to be registered

    public Vector2 dv;

    void Start()
    {
        // Integer math on the pixel height, so a 1080-pixel screen gives 216 pixels of travel
        // before a swipe counts.
        dragDistance = Screen.height* 20 / 100; //dragDistance is 20% height of the screen
    }

    void Update()
    {
        foreach (Touch touch in Input.touches)
        {

            if (touch.phase == TouchPhase.Began)
            {
                // Each new touch restarts the path so the swipe is measured from where that touch
                // began.
                touchPositions.Clear();
                touchPositions.Add(touch.position);
            }


            if (touch.phase == TouchPhase.Ended)
            {
                // On release the end point is appended; with a Began in an earlier frame, index 0
                // is the start and the last entry is the release point.
                touchPositions.Add(touch.position);

                fp = touchPositions[0];
                lp = touchPositions[touchPositions.Count - 1];

                // Either axis alone passing the threshold makes it a swipe; shorter movements are
                // ignored and leave dv unchanged.
                if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
                {//It's a drag
                 //check if the drag is vertical or horizontal
                    dv = new Vector2(lp.x - fp.x, lp.y - fp.y);

                    // The dominant axis decides the direction, and an exact tie counts as
                    // vertical.
                    if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
                    {   //If the horizontal movement is greater than the vertical movement...
                        if ((lp.x > fp.x))  //If the movement was to the right)
                        {   //Right swipe

                            print("Right Swipe");

                        }
                        else
                        {   //Left swipe

                            print("Left Swipe");

                        }
                    }
                    else
                    {   //the vertical movement is greater than the horizontal movement
                        if (lp.y > fp.y)  //If the movement was up
                        {   //Up swipe

                            print("Up Swipe");

                        }
                        else
                        {   //Down swipe

                            print("Down Swipe");

                        }
                    }

                }

            }


        }
    }
}
