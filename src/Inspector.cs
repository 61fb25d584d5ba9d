/*
 * Draws editor gizmos for the object's colliders: yellow lines along the edge collider's points
 * and a red rectangle for the box collider.
 */
using UnityEngine;

public class Inspector : MonoBehaviour
{
    private void OnDrawGizmos()
    {
        //GetComponents
        EdgeCollider2D sColl = GetComponent<EdgeCollider2D>();
        BoxCollider2D bColl = GetComponent<BoxCollider2D>();
        Transform trans = GetComponent<Transform>();

        //Draw the Edge Collider 2D
        if (sColl != null)
        {
            int count = 0;
            foreach (Vector2 point in sColl.points)
            {
                // Each point except the last is joined to the next one, so n points give n − 1
                // segments.
                if (count != sColl.points.Length - 1)
                {
                    // Points are shifted by the transform position alone.
                    Vector3 pos = new Vector3(point.x + trans.position.x, point.y + trans.position.y, 0);
                    Vector3 pos2 = new Vector3(sColl.points[count + 1].x + trans.position.x, sColl.points[count + 1].y + trans.position.y, 0);

                    Gizmos.color = Color.yellow;
                    Gizmos.DrawLine(pos, pos2);
                    count++;
                }
            }
        }

        // The rectangle is centred on the transform position and extends half the box size each
        // way. A 2 by 1 box at the origin spans x from −1 to 1 and y from −0.5 to 0.5.
        if (bColl != null)
        {
            //Get Points
            Vector3 topLeft = new Vector3(trans.position.x - bColl.size.x / 2, trans.position.y + bColl.size.y / 2, 0);
            Vector3 bottomLeft = new Vector3(trans.position.x - bColl.size.x / 2, trans.position.y - bColl.size.y / 2, 0);
            Vector3 bottomRight = new Vector3(trans.position.x + bColl.size.x / 2, trans.position.y - bColl.size.y / 2, 0);
            Vector3 topRight = new Vector3(trans.position.x + bColl.size.x / 2, trans.position.y + bColl.size.y / 2, 0);

            Gizmos.color = Color.red;

            //Draw
            Gizmos.DrawLine(topLeft, bottomLeft);
            Gizmos.DrawLine(bottomLeft, bottomRight);
            Gizmos.DrawLine(bottomRight, topRight);
            Gizmos.DrawLine(topRight, topLeft);
        }
    }
}
