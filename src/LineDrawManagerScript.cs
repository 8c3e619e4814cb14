using UnityEngine;

/// <summary>
/// Draws one straight segment per press. It starts at the press point, and the end follows the
/// pointer until release.
/// </summary>
public class LineDrawManagerScript : MonoBehaviour {
	
	private LineRenderer line;
	private Vector3 mousePos;

	public Material material;

	private int currLines = 0;

	
	// Update is called once per frame
	void Update () {

		//start line draw
		if(Input.GetMouseButtonDown(0))
		{
			//handling multi-pressed line
			if (line == null)
			{
				createLine ();
			}
			
			mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// ScreenToWorldPoint keeps the camera's depth, so z is forced to -1 for every point.
			mousePos.z = -1; // Einen wert im Line muss man eingeben, sonst returns es zero position
			
			line.SetPosition(0, mousePos);
			line.SetPosition(1, mousePos);

		}//if finished drawing line
		else if (Input.GetMouseButtonUp (0) && line) {
			mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mousePos.z = -1;
			line.SetPosition(1, mousePos);
			// After the line's object is destroyed, line compares as null, so the next press creates a
			// fresh object named with the new count.
			Destroy(line.gameObject);
			currLines++;
		}// keep drawing, while holding mouse button
		else if (Input.GetMouseButton(0) && line)
		{
			mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mousePos.z = -1;
			line.SetPosition(1, mousePos);
		}
	}
	
	private void createLine()
	{
		line = new GameObject("Line"+currLines).AddComponent<LineRenderer>();
		line.material = material;
		line.SetVertexCount(2);
		line.SetWidth(0.03f, 0.03f);
		
		line.useWorldSpace = true;
	}
}
