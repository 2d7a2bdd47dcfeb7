using UnityEngine;
using System.Collections.Generic;

public class PathCtrl : MonoBehaviour {
	Director[] directors;
	public Director curDirector;
	
	void Start () {
		Listup();
		curDirector = directors[0];
	}
	
	void Update () {
		Pen pen = Objs.pen.Instance;

		// The last director has no next point, so only segments up to Length-2 are measured.
		for( int i=0; i<directors.Length-1; ++i ){
			Vector3 vcross = ProjectPointOnLineSegment(
				directors[i].transform.position,
				directors[i].pointNext,
				pen.transform.position
			);
			directors[i].dstLine = Vector3.Distance(pen.transform.position,vcross);
			directors[i].projection = vcross;
		}	

		// A penguin more than 100 from every segment leaves min_i at 0.
		float mindist = 100;
		int min_i = 0;
		for( int i=0; i<directors.Length-1; ++i ){
			float d = directors[i].dstLine;
			if( mindist>d ){
				mindist = d;
				min_i = i;
			}
		}
		
		int ii = min_i;
		curDirector = directors[ii];
		// When the projection is within 5 of the segment end, the camera already aims along the
		// next segment, turning before the corner; the last segment has no next one and never
		// advances.
		if( ii<directors.Length-2 ){
			float d = Vector3.Distance(directors[ii].projection,directors[ii].pointNext);
			if( d<5 ){
				++ii;
			}
		}
		// Values.camAngle is the target yaw MCamera eases toward.
		Values.camAngle = Quaternion.LookRotation(directors[ii].vecToNext).eulerAngles.y;
	}
	
	void Listup(){
		GameObject go = GameObject.Find("Directors");
		Director[] ds = go.GetComponentsInChildren<Director>();
		List<Director> list = new List<Director>(ds);

			// Directors are ordered by idx, not by their order in the hierarchy.
			list.Sort(
			       (c, b) => c.idx.CompareTo(b.idx)
			);
		directors = list.ToArray();
		for( int i=0; i<directors.Length-1; ++i ){
			int j = i+1;
			directors[i].pointNext = directors[j].transform.position;
			directors[i].vecToNext = directors[j].transform.position - directors[i].transform.position;
		}
	}
	
	void OnDrawGizmos(){
		// Rebuilt each gizmo draw so edits in the editor show at once.
		Listup();
		Gizmos.color = Color.red;
		for( int i=0; i<directors.Length-1; ++i ){
			Gizmos.DrawLine(directors[i].transform.position,directors[i+1].transform.position);
		}
	}
	
	public static Vector3 ProjectPointOnLineSegment(Vector3 linePoint1, Vector3 linePoint2, Vector3 point)
	{
		Vector3 vector = linePoint2 - linePoint1;
		
		// The direction must be normalized, since ProjectPointOnLine uses the dot product as a
		// distance along it.
		Vector3 projectedPoint = ProjectPointOnLine(linePoint1, vector.normalized, point);
		
		int side = PointOnWhichSideOfLineSegment(linePoint1, linePoint2, projectedPoint);
		
		if (side == 0)
		{
			return projectedPoint;
		}

		if (side == 1)
		{
			return linePoint1;
		}
	
		if (side == 2)
		{
			return linePoint2;
		}
			
		// Not reached, since the side test only returns 0, 1 or 2.
		return Vector3.zero;
	}
		
	public static Vector3 ProjectPointOnLine(Vector3 linePoint, Vector3 lineVec, Vector3 point)
	{
		//get vector from point on line to point in space
		Vector3 linePointToPoint = point - linePoint;
		
		// With a unit lineVec, t is the signed distance along the line; a point 3 along and 4 off
		// gives t 3.
		float t = Vector3.Dot(linePointToPoint, lineVec);
		
		return linePoint + lineVec * t;
	}
	
	//This function finds out on which side of a line segment the point is located.
	//The point is assumed to be on a line created by linePoint1 and linePoint2. If the point is not on
	//the line segment, project it on the line using ProjectPointOnLine() first.
	//Returns 0 if point is on the line segment.
	//Returns 1 if point is outside of the line segment and located on the side of linePoint1.
	//Returns 2 if point is outside of the line segment and located on the side of linePoint2.
	public static int PointOnWhichSideOfLineSegment(Vector3 linePoint1, Vector3 linePoint2, Vector3 point)
	{	
		Vector3 lineVec = linePoint2 - linePoint1;
		Vector3 pointVec = point - linePoint1;
		
		float dot = Vector3.Dot(pointVec, lineVec);

		//point is on side of linePoint2, compared to linePoint1
		if (dot > 0) {
			//point is on the line segment
			if (pointVec.magnitude <= lineVec.magnitude) {
				return 0;
			}
			//point is not on the line segment and it is on the side of linePoint2
			else {
			return 2;
			}
		} 
		//Point is not on side of linePoint2, compared to linePoint1.
		//Point is not on the line segment and it is on the side of linePoint1.
		else {
			return 1;
		}
	}
}
