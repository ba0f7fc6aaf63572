/*
 * Builds a grid of 100x100 NGUI sprite tiles as children of this object. For each tile it copies
 * the atlas and sprite name from one of three template sprites: edges for the four corners, border
 * for the sides and center for the interior. Corner and side tiles are rotated about z in steps of
 * 90 degrees, so one corner sprite and one side sprite serve all four orientations.
 */
using UnityEngine;
/// <summary>
/// 此脚本用于自动将一个正方形拼接，拼接成一个宽高都大于100的正方形
/// </summary>
public class HKAtlasPintu : MonoBehaviour {
    public UISprite edges;
    public UISprite border;
    public UISprite center;

    /// <summary>
    /// 生成的图片的宽
    /// </summary>
    public int width = 500;

    /// <summary>
    /// 生成的图片的高
    /// </summary>
    public int height = 500;

	// Use this for initialization
	void Start () {
        // Runs once at Start. Each call to pintu adds a new full set of children and does not
        // remove earlier ones.
        pintu();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// 对图集进行拼接
    /// </summary>
    public void pintu()
    {
        int line = (width / 100) - 1;
        int col = (height / 100) - 1;
        int i, j;
        GameObject go;
        UISprite us;
        for (i = 0; i <= line; i++)
        {
            for (j = 0; j <= col; j++)
            {
                go = NGUITools.AddChild(this.gameObject);
                // x grows by 100 per column and y falls by 100 per row, so tile (0,0) is the
                // top-left.
                go.transform.localPosition = new Vector3(i * 100, j * -100, 0);
                us = go.AddComponent<UISprite>();
                us.width = 100;
                us.height = 100;
                go.name = i + "_" + j;
                //拼接左上角的边
                if (i == 0 && j == 0)
                {
                    // Top-left corner, rotated 90 degrees from the corner sprite's own
                    // orientation.
                    us.transform.localEulerAngles = new Vector3(0, 0, 90);
                    us.atlas = edges.atlas;
                    us.spriteName = edges.spriteName;
                }
                else if (i == line && j == 0)
                {
                    us.atlas = edges.atlas;
                    us.spriteName = edges.spriteName;
                }
                else if (i == 0 && j == col)
                {
                    us.transform.localEulerAngles = new Vector3(0, 0, -180);
                    us.atlas = edges.atlas;
                    us.spriteName = edges.spriteName;
                }
                else if (i == line && j == col)
                {
                    us.transform.localEulerAngles = new Vector3(0, 0, -90);
                    us.atlas = edges.atlas;
                    us.spriteName = edges.spriteName;
                }
                else if (i > 0 && i < line && j == 0)
                {
                    // The top side is rotated 90 degrees, the bottom side -90 and the left side
                    // -180, while the right side stays unrotated.
                    us.transform.localEulerAngles = new Vector3(0, 0, 90);
                    us.atlas = border.atlas;
                    us.spriteName = border.spriteName;
                }
                else if (i > 0 && i < line && j == col)
                {
                    us.transform.localEulerAngles = new Vector3(0, 0, -90);
                    us.atlas = border.atlas;
                    us.spriteName = border.spriteName;
                }
                else if (i == 0 && j > 0 && j < col)
                {
                    us.transform.localEulerAngles = new Vector3(0, 0, -180);
                    us.atlas = border.atlas;
                    us.spriteName = border.spriteName;
                }
                else if (i == line && j > 0 && j < col)
                {
                    us.atlas = border.atlas;
                    us.spriteName = border.spriteName;
                }
                else
                {
                    // Every tile that is not on the outer ring gets the center sprite without
                    // rotation.
                    us.atlas = center.atlas;
                    us.spriteName = center.spriteName;
                }
            }
        }
    }

}
