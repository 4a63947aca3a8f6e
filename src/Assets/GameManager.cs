/*
 * Spawns the CardList prefab indexed by the saved "Used" value at this object's position.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameObject[] CardList;

    public void GenImage()
    {
        Instantiate(CardList[PlayerPrefs.GetInt("Used", 0)], transform.position, Quaternion.identity);
    }
}
