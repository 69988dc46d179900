/*
 * Shows one hint text per area of a route and loads build index 0 on reaching the finish area.
 * Each frame, sphere checks at RoomCheck set playerroomlocation to a value from 1 to 6. The
 * matching block then turns its own text on and neighbouring texts off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroScript : MonoBehaviour
{
    public int playerroomlocation;

    public Transform RoomCheck;

    public LayerMask Room1Mask;
    public LayerMask Room2Mask;
    public LayerMask Room3Mask;
    public LayerMask Room4Mask;
    public LayerMask VentMask;
    public LayerMask FinishMask;
    public GameObject Text1;
    public GameObject Text2;
    public GameObject Text3;
    public GameObject Text4;
    public GameObject Text5;

    // Update is called once per frame
    void Update()
    {
        // All six checks run, so a later match wins. VentMask is checked before Room4Mask but maps
        // to 4, while Room4Mask maps to 5, so touching both gives 5.
        if (Physics.CheckSphere(RoomCheck.position, 2f, Room1Mask))
        {
            playerroomlocation = 1;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, Room2Mask))
        {
            playerroomlocation = 2;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, Room3Mask))
        {
            playerroomlocation = 3;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, VentMask))
        {
            playerroomlocation = 4;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, Room4Mask))
        {
            playerroomlocation = 5;
        }
        if (Physics.CheckSphere(RoomCheck.position, 2f, FinishMask))
        {
            playerroomlocation = 6;
        }

        // Each block hides only the texts of the areas numbered one below and one above it.
        if (playerroomlocation == 1)
        {
            Text1.SetActive(true);
            Text2.SetActive(false);
        }
        if (playerroomlocation == 2)
        {
            Text1.SetActive(false);
            Text2.SetActive(true);
            Text3.SetActive(false);
        }
        if (playerroomlocation == 3)
        {
            Text2.SetActive(false);
            Text3.SetActive(true);
            Text4.SetActive(false);
        }
        if (playerroomlocation == 4)
        {
            Text3.SetActive(false);
            Text4.SetActive(true);
            Text5.SetActive(false);
        }
        if (playerroomlocation == 5)
        {
            Text4.SetActive(false);
            Text5.SetActive(true);
        }

        if (playerroomlocation == 6)
        {
            SceneManager.LoadScene(0);
        }
    }
}
