using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only holds the name text; Update does nothing.
/// </summary>
public class PlayerProfile : MonoBehaviour
{
    public Text PlayerName;

    // Update is called once per frame
    void Update()
    {
        
    }
}
