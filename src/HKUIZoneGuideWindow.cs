/*
 * Draws radar arrows for tracked objects. Targets live in listTransform, keyed by localId; the
 * dictionary is cleared on each OnOpen and handed out by GetList. SetUITexture places arrow sprite
 * number i, cloning arrowUI into the listTexture pool when needed, while SetUITextrueHide and
 * ClearArrowUI deactivate pooled sprites. OnOpen also sets errorless on the main camera's
 * HKRadarArrows when a main camera exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKUIZoneGuideWindow : HKUIWindowBase {

    public GameObject arrowUI;
    public enum RadarArrowType
    {
        Monster=1,
        NPC=2,
        JiGuan=3,
        Route=4
    }                 //雷达箭头显示的类型
    Dictionary<string,ZoneGuideItem> listTransform = new Dictionary<string, ZoneGuideItem>();
    List<UISprite> listTexture = new List<UISprite>();

    public void Add(string localId, Transform tf, RadarArrowType type = RadarArrowType.Monster)
    {
        // Dictionary.Add throws ArgumentException when localId is already tracked.
        listTransform.Add(localId, new ZoneGuideItem(localId,tf,type));
    }

    public void Remove(string localId)
    {
        listTransform.Remove(localId);
    }
    public override void OnOpen()
    {
        // Clearing before base.OnOpen drops every target that was added while the window was
        // closed.
        listTransform.Clear();
        OpenRadarArrows();
        base.OnOpen();
    }

    public void OpenRadarArrows()
    {
        if (HKCameraManager.GetInstance().GetMainCamera() == null)
        {
            HKDebug.LogBlue("这个时候没有主相机", "HKDEBUG");
            return;
        }

        HKRadarArrows arrows = HKCameraManager.GetInstance().GetMainCamera().GetComponent<HKRadarArrows>();
        if (arrows != null)
        {
            arrows.errorless = true;
        }
    }

    public void ClearArrowUI()
    {
        int count = listTexture.Count;
        for (int i = 0, max=count; i < max; i++)
        {
            listTexture[i].gameObject.SetActive(false);
        }
    }

    public void SetUITexture(Vector3 v3,int i,RadarArrowType type,float _a)
    {
        UISprite t;
        // When i is past the end, exactly one sprite is appended at index Count, not at i. With 2
        // pooled sprites, i = 5 stores the clone at index 2, so only indices filled in order line
        // up with the list.
        if (listTexture.Count > i)
        {
            t = listTexture[i];
        }
        else
        {
            GameObject go = GameObject.Instantiate(arrowUI);
            t = go.GetComponent<UISprite>();
            // Setting transform.parent keeps the world scale, so localScale is reset to one after
            // reparenting under arrowUI's parent.
            t.transform.parent = arrowUI.transform.parent;
            t.transform.localScale = Vector3.one;
            listTexture.Add(t);
        }

        string _spriteName = GetSpriteName(type);
        // For types without a sprite name, the method returns before activating, moving or
        // rotating the sprite.
        if (_spriteName == null)
            return;
        t.spriteName = _spriteName;
        t.gameObject.SetActive(true);
        t.transform.localPosition = v3;
        // _a is a rotation about the z axis, in degrees.
        t.transform.localEulerAngles = new Vector3(0,0,_a);
    }

    public void SetUITextrueHide(int count)
    {
        // With 5 pooled sprites and a count of 3, indices 3 and 4 are hidden; with a count of 5 or
        // more nothing changes.
        if (listTexture.Count <= count)
            return;

        for (int i = 0, max = listTexture.Count; i < max; i++)
		{
                if(i >= count)
                    listTexture[i].gameObject.SetActive(false);
		}
    }

    private string GetSpriteName(RadarArrowType type)
    {
        // Every type except Monster returns null here, before the switch is reached.
        if (type != RadarArrowType.Monster)
            return null;

        switch(type)
        {
            case RadarArrowType.Monster:
                return "UI_Fight_HintMonster";
            case RadarArrowType.NPC:
                return "UI_Area_NPC_Shine";
            case RadarArrowType.JiGuan:
                return "UI_Area_NPC_Shine";
            case RadarArrowType.Route:
                return "UI_Area_NPC_Shine";
        }
        return null ;
    }

    public Dictionary<string, ZoneGuideItem> GetList()
    {
        return listTransform;
    }

    public Vector2 GetPostion()
    {
        Vector2 _unitPostion = Vector2.zero;

        // Returns zero when no UIRoot is among the parents; otherwise x is 1920 and y is about
        // 1080 × the UI camera's orthographicSize, rounded up.
        UIRoot root = NGUITools.FindInParents<UIRoot>(this.gameObject);
        if (root == null)
            return _unitPostion;
        float radio = 1f - (float)Screen.height / 1080f;
        float viewradio = (1920f / 1080f) / UICamera.mainCamera.orthographicSize;
        int h = Mathf.CeilToInt(1920f / viewradio);   //进一法
        _unitPostion.x = Mathf.CeilToInt(1920f);
        _unitPostion.y = h;
        return _unitPostion;
    }

}

public class ZoneGuideItem
{
    public string localId;
    public Transform transform;
    public HKUIZoneGuideWindow.RadarArrowType type;

    public ZoneGuideItem(string _localId, Transform _transform, HKUIZoneGuideWindow.RadarArrowType _type)
    {
        this.localId = _localId;
        this.transform = _transform;
        this.type = _type;
    }
}
