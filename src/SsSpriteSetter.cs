/*
 * Holds only a public PlayCount integer that other components can read or set.
 */
using UnityEngine;


public class SsSpriteSetter : MonoBehaviour
{
    public int PlayCount;
}
