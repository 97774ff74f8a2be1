using UnityEngine;

/// <summary>
/// The props part of a room window.
/// </summary>
public class RoomPropScript : MonoBehaviour
{
}
