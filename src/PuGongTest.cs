/*
 * Plays a sprite-sheet animation by setting the material's texture offset and scale to one cell of
 * a uvAnimationTileX by uvAnimationTileY grid. Start resets playback state and computes one cell's
 * size; Update first waits out m_timeDelay, then turns the renderer on, derives the frame from
 * elapsed time and applies the cell only when the frame changes.
 */
using UnityEngine;

public class PuGongTest : MonoBehaviour {

	public int uvAnimationTileX = 4; //动画序列的X方向个数
    public int uvAnimationTileY = 2; //动画序列的Y方向个数    

    private float uIndex=0; //数据索引
    private int vIndex=0; //数据索引
    private Vector2 size;
    private Vector2 offset;
    private int oldindex = -1;
    
   
    public int framesPerSecond = 10; // 每秒变换动画的帧数
    private bool isPlay = false;  //是否播放

    private bool pushed=false;//是否已经push
    private bool damageCalc=false;
    private int frame = 0; //帧数
    public int m_endFrame = 8;//帧数
	public int m_startFrame ;//帧数
	private float starttime=0;
	public float m_timeDelay;
	private float timeDelay;
	
	public float sscale=1;
	// Use this for initialization
	void Start () 
	{
		Time.timeScale=1f;
		starttime=0;
		timeDelay=m_timeDelay;
		isPlay=false;
		oldindex=-1;
		damageCalc=false;
		pushed=false;
		frame=0;
		starttime=0;
		this.gameObject.SetActive(true);
        size = new Vector2(1f / uvAnimationTileX, 1f / uvAnimationTileY);//计算每帧占的比例 
	}

	// Update is called once per frame
	void Update ()
	{	
		if(timeDelay>0)
		{
			timeDelay -= Time.deltaTime;
			return;
		}
		this.gameObject.renderer.enabled=true;
		starttime+=Time.deltaTime;
		// At 10 frames per second and m_startFrame 0, an elapsed 0.35 s gives frame 3.
		frame=(int)(starttime*framesPerSecond)+m_startFrame;
		Debug.Log ( frame+"  :  "+m_endFrame );
        // Once past m_endFrame, the last applied cell stays shown.
        if(frame>=m_endFrame)
        {
            return;
        }
        uIndex =frame % uvAnimationTileX;//计算当前u偏移
        vIndex = frame / uvAnimationTileX;//计算当前v偏移
        if(frame!=oldindex)
        {
            if(frame>=m_endFrame)//播到最后一帧
            {
                oldindex=-1; 

                starttime=0;
				frame=0;
				timeDelay=m_timeDelay;
            }
            
            // Rows count from the top: in a 4x2 grid, frame 5 gives offset (0.25, 0) and frame 0
            // gives (0, 0.5).
            offset = Vector2.right * uIndex * size.x +
                                    Vector2.up * (1.0f-size.y-vIndex * size.y);
            Debug.Log ( offset );
            //apply the index to the material
            renderer.material.mainTextureOffset = offset;
			renderer.material.mainTextureScale= size;

            oldindex=frame;
        }

	}
	
	

}
