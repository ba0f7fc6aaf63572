/*
 * Places guide arrows for the zone items that HKUIZoneGuideWindow lists, using the Camera on this
 * GameObject. Update runs only when errorless is set, outside the main city, and at most once per
 * 0.02 s. On its first successful run it caches the window and derives the screen centre, slope
 * and half arrow size from GetPostion. Each target is raised diagonally, projected to the
 * viewport, and mirrored if it is behind the camera. Off-screen targets are pinned to the screen
 * edge by ProjectToEdge with a per-edge angle, and on-screen targets get an arrow beside them when
 * hoverOnScreen is set. Used arrow slots are counted so the rest can be hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKRadarArrows : MonoBehaviour 
{

	public float size = 30f;
	public bool hoverOnScreen = true;
	public float distanceAbove  = 20f;
	/// <summary>
	/// Width of the central viewport square in which targets behind the camera are skipped; with
	/// 0.5, points with x and y both inside 0.25–0.75 get no arrow.
	/// </summary>
	public float blindSpot = 0.5f;
	/// <summary>
	/// Direction in degrees of the on-screen arrow's offset from its target, after subtracting 180.
	/// </summary>
	public float hoverAngle = 270;
    public bool errorless = false;
	float xCenter;
	float yCenter;
	float halfSize;
	float screenSlope;

    Camera cam;
	Dictionary<string, ZoneGuideItem> listTransform = new Dictionary<string, ZoneGuideItem>();
    List<UISprite> listTexture = new List<UISprite>();
    HKUIZoneGuideWindow zoneGuideWindow;
    /// <summary>
    /// Treated as the screen width (x) and height (y), in the same units as the arrow positions
    /// sent to the window.
    /// </summary>
    Vector2 screenPoint;
    float showTime;
    ZoneGuideItem item;
    // Use this for initialization
    void Start()
    {
        cam = this.gameObject.GetComponent<Camera>();
	}

	// Update is called once per frame
	void Update()
	{
        if (errorless)
        {
            if (CommonTools.IsInMainCity())
            {
                return;
            }

            if(Time.time - showTime < 0.02f)
            {
                return;
            }
            showTime = Time.time;

            // The window and the values derived from its size are cached once, so later changes to
            // that size are not picked up.
            if (zoneGuideWindow == null)
            {
               
                GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ZoneGuideWindow);
                if(window == null)
                {
                    return;
                }
                zoneGuideWindow = window.GetComponent<HKUIZoneGuideWindow>();
                screenPoint = zoneGuideWindow.GetPostion();
                xCenter = screenPoint.x / 2;
                yCenter = screenPoint.y / 2;
                screenSlope = screenPoint.y / screenPoint.x;
                halfSize = size / 2;
            }


            if (!zoneGuideWindow.gameObject.activeInHierarchy)
            {
                return;
            }
            listTransform = zoneGuideWindow.GetList();
            if (listTransform.Count == 0)
            {
                zoneGuideWindow.ClearArrowUI();
                return;
            }

            int i = 0;
            foreach (KeyValuePair<string, ZoneGuideItem> d in listTransform)
            {
                item = d.Value;
                if(item.transform == null)
                {
                    continue;
                }  
                // Shifts the target along the camera's right plus up axes, so the arrow aims above
                // and to the right of the item.
                Vector3 offset = cam.transform.right + cam.transform.up;

                Vector3 target = item.transform.position + offset * distanceAbove;

                Vector3 pointOnScreen = cam.WorldToViewportPoint(target);

                // For points behind the camera, x and y are negated before the visibility test and
                // the edge projection.
                if (pointOnScreen.z < 0)
                {
                    pointOnScreen.x *= -1f;
                    pointOnScreen.y *= -1f;
                }

                // Points in front of the camera always pass; points behind it pass only outside
                // the blind-spot square.
                if (pointOnScreen.z > 0f || (pointOnScreen.z<0 && ((pointOnScreen.x > 0.5 + blindSpot / 2 || pointOnScreen.x < 0.5 - blindSpot / 2) || (pointOnScreen.y < 0.5 - blindSpot / 2 || pointOnScreen.y > 0.5 + blindSpot / 2))))
                {
                    float actX = pointOnScreen.x * screenPoint.x;
                    float actY = pointOnScreen.y * screenPoint.y;

                    if (pointOnScreen.z < 0f || actY < 0f || actY > screenPoint.y || actX < 0f || actX > screenPoint.x)
                    { //offscreen, under horizon

                        Vector2 clampVector = ProjectToEdge(actX, actY);
                        float angle = 0;
                        // ProjectToEdge assigns these exact values, so the equality tests work.
                        // The checks run bottom, top, left, then right, and bottom gets 60, top 0,
                        // left -30 and right 30 degrees.
                        if (clampVector.y == halfSize)
                        { // bottom
                            angle = 60f;

                        }
                        else if (clampVector.y == screenPoint.y - halfSize)
                        { //top
                            angle = 0;

                        }
                        else if (clampVector.x == halfSize)
                        { //left
                            angle = -30;

                        }
                        else if (clampVector.x == screenPoint.x - halfSize)
                        { //right
                            angle = 30;

                        }


                        // Positions are sent relative to the screen centre; i is the next free
                        // arrow slot.
                        zoneGuideWindow.SetUITexture(new Vector3(clampVector.x - xCenter, clampVector.y - yCenter, 0f), i, item.type,angle);
                        i++;

                    }
                    else if (hoverOnScreen)
                    { //Go to the front
                        // Example: with hoverAngle 270 and size 30, rad is 90°, so the offset is
                        // (0, 30), placing the arrow 30 units above the target.
                        float rad = (hoverAngle - 180) * Mathf.Deg2Rad;
                        float sin = Mathf.Sin(rad) * size;
                        float cos = Mathf.Cos(rad) * size;




                        zoneGuideWindow.SetUITexture(new Vector3(actX + cos - xCenter, actY + sin - yCenter, 0), i, item.type,0);
                        i++;

                    }
                }
            }
            // Hides every arrow slot from index i onward, clearing arrows left over from earlier
            // frames.
            zoneGuideWindow.SetUITextrueHide(i);
        }
	}

	/// <summary>
	/// Converts the slope between two points into degrees and adds 180 when dX is negative; for
	/// (0,0) to (-1,1), atan gives -45° and the result is 135°.
	/// </summary>
	float CalculateAngle(float x1, float y1, float x2, float y2)
	{
		float dX = x2 - x1;
		float dY = y2 - y1;
		float arcTanDeg = Mathf.Atan(dY / dX);
		float res = arcTanDeg * 180 / Mathf.PI;

		if (dX < 0)
		{
			res += 180;
		}
		return res;
	}
		
	//Project outside the screen point, in a point on the edge of the screen.
	Vector2 ProjectToEdge(float x2, float y2)
	{
        // Comparing the slope from the centre with the screen diagonal picks the edge. Example: on
        // an 800x600 screen with halfSize 15, the point (1000,300) has slope 0 and so goes to the
        // right edge at (785,300).
        float dx = x2 - screenPoint.x/2;
        float dy = y2 - screenPoint.y/2;

        float m = dy / dx;

		Vector2 res = new Vector2(0f, 0f);

		if (m > screenSlope || m < (-screenSlope))
		{//On top or bottom

			// Scales the offset so y lands halfSize inside the top or bottom edge; x follows along
			// the same line from the centre.
			float mx = (yCenter - halfSize) / dy;
			if (dy < 0)
			{
				res.y = halfSize;
				mx *= -1;
			}
			else
			{
                res.y = screenPoint.y - halfSize;
			}

			res.x = xCenter + dx * mx;

		}
		else
		{//In the left or right

			// Scales the offset so x lands halfSize inside the left or right edge; y follows along
			// the same line from the centre.
			float my = (xCenter - halfSize) / dx;

			if (dx < 0)
			{
				res.x = halfSize;
				my *= -1;
			}
			else
			{
                res.x = screenPoint.x - halfSize;
			}

			res.y = yCenter + dy * my;
		}
		return res;
	}
}
