/*
 * Moves the object each physics step by the ControlFreak2 horizontal and vertical axes, scaled by
 * Speed and deltaTime. Four scene objects named Xmin, Xmax, YMin and YMax mark the bounds, and
 * their positions are re-read every step.
 */
using UnityEngine;

public class Move : MonoBehaviour {

    public float Speed;
    private Vector3 LastTarget;
    public bool IsStopDrag;
    public bool canDestroy;
    private float xMin, Xmax, Ymin, Ymax;

    void FixedUpdate()
    {
        Xmax = GameObject.Find("Xmax").transform.position.x;
        Ymax = GameObject.Find("YMax").transform.position.y;
        xMin = GameObject.Find("Xmin").transform.position.x;
        Ymin = GameObject.Find("YMin").transform.position.y;

        float move = ControlFreak2.CF2Input.GetAxis("Horizontal");
        float move2 = ControlFreak2.CF2Input.GetAxis("Vertical");
        move = move * Speed * Time.deltaTime;
        move2 = move2 * Speed * Time.deltaTime;

        // Inside the bounds any input moves the object. Once it reaches or passes an edge, it
        // moves only when the input on that axis points back inward. For example, at y ≥ Ymax,
        // move2 = -0.1 applies the whole translation, x included. Only the first matching branch
        // is tried, so at a corner the vertical checks come first.
        if (transform.position.x > xMin && transform.position.x < Xmax && transform.position.y > Ymin && transform.position.y < Ymax)
        {
            // Transform.Translate defaults to local space, so a rotated object moves along its own
            // axes.
            transform.Translate(move * 1.0f, move2 * 1.0f, 0.0f);
        }
        else if (transform.position.y >= Ymax && move2 < 0)
        {
            transform.Translate(move * 1.0f, move2 * 1.0f, 0.0f);
        }
        else if (transform.position.y <= Ymin && move2 > 0)
        {
            transform.Translate(move * 1.0f, move2 * 1.0f, 0.0f);
        }
        else if (transform.position.x <= xMin && move > 0)
        {
            transform.Translate(move * 1.0f, move2 * 1.0f, 0.0f);
        }
        else if (transform.position.x >= Xmax && move < 0)
        {
            transform.Translate(move * 1.0f, move2 * 1.0f, 0.0f);
        }
    }
}
