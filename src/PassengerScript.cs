using UnityEngine;

/// <summary>
/// On the passenger that FinalPositionScript sets walking: reaching the bus, tagged Player, it
/// boards and raises FinalPositionScript.PassengerCount, which completes the level.
/// </summary>
public class PassengerScript : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("Player"))
        {
            FinalPositionScript.PassengerCount++;
        }
    }
}
