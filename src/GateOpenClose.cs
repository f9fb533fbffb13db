/*
 * Records where the gate starts, and on its first collision marks it open and, five seconds later,
 * marks it to close. While it is open, the direction flags pick a branch in Update.
 */
using UnityEngine;
using System.Collections;

public class GateOpenClose : MonoBehaviour {

    public bool isMoveRight, isMoveLeft, isMoveTop, isMoveDown;

    public Vector3 startingPostion;

    bool isOpenDoor;

    bool isCloseDoor;

    public float difference = 0.5f;

    void Start()
    {
        // Overwrites any inspector value with the position at Start.
        startingPostion = transform.position;
    }

    void Update()
    {
        if (isOpenDoor)
        {
            if (isMoveRight)
            {

            }
            else if (isMoveLeft)
            {

            }
            else if (isMoveTop)
            {

            }
            else if (isMoveDown)
            {

            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // isOpenDoor is never cleared here, so only the first collision starts the timer.
        if (!isOpenDoor)
        {
            isOpenDoor = true;
            StartCoroutine(OpenDoor(5));                    
        }
    }

    IEnumerator OpenDoor(float pWait)
    {
        // Uses scaled time, so the delay stops while timeScale is 0.
        yield return new WaitForSeconds(pWait);
        isCloseDoor = true;
    }
}
