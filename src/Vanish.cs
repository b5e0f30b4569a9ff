/*
 * Destroys the assigned root object when Destroy is called.
 */
using UnityEngine;

public class Vanish : MonoBehaviour
{
    public GameObject root;
    public void Destroy()
    {
        Destroy(root);
    }
}
