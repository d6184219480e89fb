using UnityEngine;

public class UnitSelectTutorial : MonoBehaviour
{
}
