/*
 * Rotates this object about z each frame while input is held: a touch on the left half of the
 * screen turns it by +4 degrees, the right half by -4, and the arrow keys by ±2.
 */
using UnityEngine;

public class PlatformeMove : MonoBehaviour {

    public GameObject Forme;
    Vector2 pos;
    Vector2 afterpos;

    // Use this for initialization
    void Start()
    {
     

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.touchCount > 0)
        {

            // A touch exactly on the centre line matches neither branch and causes no rotation.
            if (Input.GetTouch(0).position.x < Screen.width / 2)
            {
                transform.Rotate(0, 0, 4f);

            }

            else if (Input.GetTouch(0).position.x > Screen.width / 2)
            {
                transform.Rotate(0, 0, -4f);

            }


        }


        if (Input.GetKey(KeyCode.LeftArrow))
        {
            Debug.Log("Left");
            transform.Rotate(0, 0, 2f);

        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            Debug.Log("Right");
            transform.Rotate(0, 0, -2f);

        }




    }



}
