/*
 * Moves the camera after each frame's movement: overhead on pl2 while player is at height 7 or
 * more, otherwise trailing player by offset.
 */
using UnityEngine;

public class follow_player : MonoBehaviour
{
    public Transform player;
    public Transform pl2;
    private Rigidbody _body;
    public Vector3 offset = new Vector3(0f, 6f, -4f);

    public Vector3 offset_far = new Vector3(0f, 18f, -18f);
    public Vector3 offset_far2 = new Vector3(0f, 18, 0f);

    private int ww = 1;


    public void Start()
    {
        // Begins in the overhead view before the first LateUpdate picks one.
        gameObject.transform.position = pl2.position + offset_far2;
        transform.LookAt(pl2);
    }

    private void LateUpdate()
    {
        // A y of exactly 7 already switches to the overhead view.
        if (player.position.y >= 7)
        {
            gameObject.transform.position = pl2.position + offset_far2;
            transform.LookAt(pl2, offset_far2);
        }
        else
        {
            gameObject.transform.position = player.position + offset;
            transform.LookAt(player);
        }
    }
}
