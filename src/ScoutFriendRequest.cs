using UnityEngine;

public class ScoutFriendRequest : MonoBehaviour
{
}
