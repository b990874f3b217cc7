/*
 * Component with an Update method whose body does nothing.
 */
using UnityEngine;

public class MatUnlit : MonoBehaviour
{
    void Update()
    {
    }
}
