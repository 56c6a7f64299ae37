using UnityEngine;

/// <summary>
/// Links a cell object to its cCell and its floor renderer.
/// </summary>
public class PlatformReference : MonoBehaviour
{
	public cCell myCell;
	public Renderer platformRendererRef;
}
