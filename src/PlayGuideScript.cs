/*
 * Animates a guide line while the static isLineAllowed is true. Each frame, the end point moves
 * from startPosition by a fifth of incrementPosition and restarts when it passes below and left of
 * endPosition. The speed is per frame, not per second. Clearing the flag destroys the LineRenderer
 * component, and setting it again makes the next frame create a new line.
 */
using UnityEngine;

public class PlayGuideScript : MonoBehaviour
{
	private LineRenderer line;
	private Vector3 mousePos;
	
	public Vector3 startPosition;
	public Vector3 endPosition;
	public Vector3 incrementPosition;
	private Vector3 currentPosition;

	public Material material;

	public static bool isLineAllowed = true;
	
	// Update is called once per frame
	void Update ()
	{
		if (isLineAllowed)
		{
			if(line == null)
			{
				createLine ();
				currentPosition = startPosition;
				line.SetPosition(0, currentPosition);
			}

			// Example: incrementPosition (-1,-1,0) moves the end point by (-0.2,-0.2) each frame.
			currentPosition = currentPosition + incrementPosition*0.2f;
			Debug.Log ("curpos : "+ currentPosition + ",endpos : " + endPosition  + ", dist : " + Vector2.Distance(currentPosition, endPosition) );

			// The reset needs both x and y strictly below the end point; otherwise the line is
			// drawn up to the current point.
			if (currentPosition.x < endPosition.x && currentPosition.y < endPosition.y)
            {
                currentPosition = startPosition;
            }
			else
			{
				line.SetPosition(1, currentPosition);
			}
		}else{
			Destroy(line);
		}
	}
	
	private void createLine()
	{
		line = new GameObject("GuideLine1").AddComponent<LineRenderer>();
		line.material = material;
		line.SetVertexCount(2);
		line.SetWidth(0.03f, 0.03f);
		
		line.useWorldSpace = true;
	}
}
