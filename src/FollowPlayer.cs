/*
 * In level 0 in police mode while playing, bounces the object's local y between 70 and 80 every
 * 0.2 seconds for ten steps, using a coroutine that restarts itself, and does this only once per
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{	
    Transform mPlayer;
    bool isAnimate;
    int AnimationCounter;
    float yPos;
    void Start()
    {            
        yPos = transform.localPosition.y;            
    }

    void FixedUpdate()
    {	
        if(!isAnimate && Constants.currentLevel == 0 && Constants.Police_Mode && Constants.Level_Playing_State)
        {
            isAnimate = true;
            showMapForwardAnimation();
        }
    }

    void showMapForwardAnimation()
    {
        StartCoroutine(showMapAnimation());
    }

    IEnumerator showMapAnimation()
    {
        AnimationCounter++;
        // Steps 1 to 10 run, odd ones setting 70 and even ones 80, so the last step leaves y at
        // 80.
        if(AnimationCounter < 11)
        {
            if(AnimationCounter % 2 == 0)
            {
                transform.localPosition = new Vector3(transform.localPosition.x,80.0f,transform.localPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(transform.localPosition.x,70.0f,transform.localPosition.z);
            }
            yield return new WaitForSeconds(0.2f);
            showMapForwardAnimation();

        }
    }
}
