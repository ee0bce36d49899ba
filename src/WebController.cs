using UnityEngine;

/// <summary>
/// Found by type on the object "WebController"; nothing reads or calls any member of it.
/// </summary>
[System.Serializable]
public class WebController : MonoBehaviour
{
}
