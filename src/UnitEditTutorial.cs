using UnityEngine;

public class UnitEditTutorial : MonoBehaviour
{
}
