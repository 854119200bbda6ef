using System.Collections.Generic;
using UnityEngine;

public class RoomController : MonoBehaviour
{
    //This list contains all the Enemies in the current room.
    public List<GameObject> listOfOpponents = new List<GameObject>();
    public bool closeWhenEntered;

    public List<GameObject> doors = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
    }

    //This method returns true if the list of enemies is empty.
    private bool AreOpponentsDead()
    {
        // Doors open every frame while no enemies remain, which also reopens doors closed on entry
        // in an empty room.
        return listOfOpponents.Count <= 0;
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < listOfOpponents.Count; i++)
        {
            if (listOfOpponents[i] == null)
            {
                listOfOpponents.RemoveAt(i);
                // Stepping back after RemoveAt keeps the next element from being skipped.
                i--;
            }
        }
        
        if (AreOpponentsDead())
        {
            foreach (GameObject door in doors)
            {
                door.SetActive(false);
            }
        }
    }

    // This method will change the camera target if the player enters the trigger.
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Equals("Player"))
        {
            if (CameraController.instance != null)
            {
                // Passes this room's own tag along with its transform.
                CameraController.instance.ChangeTarget(transform,tag);
            }

            if (closeWhenEntered)
            {
                foreach (GameObject door in doors)
                {
                    door.SetActive(true);
                }
            }
        }
    }
}
