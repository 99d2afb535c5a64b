using UnityEngine;

/// <summary>
/// Something the player can hurt; the scene sets its health, and at zero the object is switched
/// off.
/// </summary>
public class TakingDamage : MonoBehaviour
{
    public int health = 1;

    public void ReceiveDamage()
    {
        health--;
        if (health <= 0)
            gameObject.SetActive(false);
    }
}
