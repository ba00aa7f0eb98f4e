/*
 * Makes an invisible UI hit area: the image draws no vertices, and raycasts count only inside the
 * PolygonCollider2D.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof (PolygonCollider2D))]
public class UIPolygon : Image
{
	private PolygonCollider2D _polygon;
	protected UIPolygon()
	{
		useLegacyMeshGeneration = true;
	}
	
	private PolygonCollider2D polygon
	{
		get
		{
			if (_polygon == null)
			{
				_polygon = GetComponent<PolygonCollider2D>();
			}
			return _polygon;
		}
	}
	
	protected override void OnPopulateMesh(VertexHelper vh)
	{
		vh.Clear();
	}
	
	public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
	{
		// With no camera, as on an overlay canvas, the screen point itself is tested as a world
		// position.
		return polygon.OverlapPoint(eventCamera != null ? eventCamera.ScreenToWorldPoint(screenPoint) : (Vector3)screenPoint);
	}
}
