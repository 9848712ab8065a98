/*
 * Holds a serialized two-dimensional array of GameObjects for inspector testing.
 */
using UnityEngine;

public class ArraySerializationTest : MonoBehaviour
{
    public Array2D<GameObject> array;
}
