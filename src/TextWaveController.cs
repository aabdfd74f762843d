/*
 * Hides its own game object when InActive is called.
 */
using UnityEngine;

public class TextWaveController : MonoBehaviour {

    private void InActive()
    {
        this.gameObject.SetActive(false);
    }
}
