using UnityEngine;

public class ScoutAnimationOrderManager : MonoBehaviour
{
}
