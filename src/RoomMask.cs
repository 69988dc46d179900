using UnityEngine;

public class RoomMask : MonoBehaviour
{
    public Vector3 RoomMaskPos;
    public Transform Player;

    public Transform RoomMaskT;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The mask stays 199 units below the player and follows their x and z.
        RoomMaskPos = new Vector3(Player.position.x, Player.position.y -199, Player.position.z);
        RoomMaskT.transform.position = RoomMaskPos;
    }
}
