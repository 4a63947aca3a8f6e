/*
 * Randomizes the order of the decklist card objects, once when the scene starts and again on any
 * later Shuffle call.
 */
using UnityEngine;

public class DeckShuffle : MonoBehaviour
{
    public GameObject[] decklist;
    GameObject tempGO;
    // Start is called before the first frame update
    void Start()
    {
        Shuffle();
    }

    public void Shuffle()
    { 
        for(int i = 0; i < decklist.Length; i++)
        {
            // Each position i is swapped with a random position anywhere in the array. An empty
            // array skips the loop.
            int rnd = Random.Range(0, decklist.Length);
            tempGO = decklist[rnd];
            decklist[rnd] = decklist[i];
            decklist[i] = tempGO;
        }
    }
}
