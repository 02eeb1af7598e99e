using UnityEngine;

/// <summary>
/// Base of the rows in the scroll lists.
/// </summary>
public class cUIScrollListBase : MonoBehaviour
{
}
