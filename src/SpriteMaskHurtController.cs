/*
 * Deactivates its own GameObject whenever InActive is invoked.
 */
using UnityEngine;

public class SpriteMaskHurtController : MonoBehaviour
{

    void InActive()
    {
        gameObject.SetActive(false);
    }
}
