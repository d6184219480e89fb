using UnityEngine;

public class FriendSearchManager : MonoBehaviour
{
}
