using UnityEngine;

public class TypeWindow : MonoBehaviour
{
}
