using UnityEngine;

public class AdvPerformer : MonoBehaviour
{
}
