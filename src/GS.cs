/*
 * Projects a renderer's world bounds into a screen rectangle with a top-left origin, padded by a
 * buffer. The static points and pos arrays are reused, so each call overwrites the previous
 * results. Also holds a local-network-only reachability check and a score hook that returns
 * without action for every track value.
 */
using UnityEngine;

public class GS
{
	private const int Size = 8;
	static public Vector3[] points = new Vector3[Size];
	static public Vector3[] pos = new Vector3[Size];

	public static Rect getBoundingRect(Transform obj, Camera cam)
	{
		// A zero buffer gives the tight rectangle.
		return getBoundingRect(obj, cam, new Rect(0, 0, 0, 0));
	}

	public static Rect getBoundingRect(Transform obj, Camera cam, Rect buffer)
	{
		Vector3 centerPos = obj.GetComponent<Renderer>().bounds.center;
		Vector3 extents = obj.GetComponent<Renderer>().bounds.extents;
	
		// The eight corners are every combination of plus or minus extents around the center.
		pos[0] = new Vector3(centerPos.x-extents.x, centerPos.y-extents.y, centerPos.z-extents.z);
		pos[1] = new Vector3(centerPos.x-extents.x, centerPos.y-extents.y, centerPos.z+extents.z);
		pos[2] = new Vector3(centerPos.x-extents.x, centerPos.y+extents.y, centerPos.z-extents.z);
		pos[3] = new Vector3(centerPos.x-extents.x, centerPos.y+extents.y, centerPos.z+extents.z);
		pos[4] = new Vector3(centerPos.x+extents.x, centerPos.y-extents.y, centerPos.z-extents.z);
		pos[5] = new Vector3(centerPos.x+extents.x, centerPos.y-extents.y, centerPos.z+extents.z);
		pos[6] = new Vector3(centerPos.x+extents.x, centerPos.y+extents.y, centerPos.z-extents.z);
		pos[7] = new Vector3(centerPos.x+extents.x, centerPos.y+extents.y, centerPos.z+extents.z);

		for (int i=0; i<points.Length; i++)
		{
			points[i] = cam.WorldToScreenPoint(pos[i]);
			// Flips y from bottom-left screen space to a top-left origin, e.g. height 640 and y
			// 100 give 540.
			points[i].y = Screen.height - points[i].y;
		}

		float minX = points[0].x, maxX = points[0].x;
		float minY = points[0].y, maxY = points[0].y;

		for(int z=0 ; z< points.Length ; z++)
		{
			if(points[z].x < minX)
				minX = points[z].x;
			else if(points[z].x > maxX)
				maxX = points[z].x;
			
			if(points[z].y < minY)
				minY = points[z].y;
			else if(points[z].y > maxY)
				maxY = points[z].y;
		}

		// Buffer xMin and yMin move the origin left and up while xMax and yMax widen the size;
		// bounds from x 100 to 200 with buffer Rect(5,5,10,10) give x 95 and width 115.
		return new Rect(minX - buffer.xMin, minY - buffer.yMin, maxX-minX + buffer.xMax, maxY-minY + buffer.yMax);
	}

	public static bool CheckInternetConnection() {
		bool inetFlag = false;
		
		// Only a local network counts here, unlike CommonFunctions, which also accepts carrier
		// data.
		if( Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			inetFlag = true;
		}
		
		return inetFlag;
	}

	public static void submitScoreGC(int track, long score, long bestTime) {
		
		switch ( track ) {
		case 0 :
			break;
		case 1 :
			break;
		case 2 :
			break;
		default :
			break;
		}
	}
}
