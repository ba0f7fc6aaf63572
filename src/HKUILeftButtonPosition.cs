/*
 * Lays out the side menu's buttons. Awake fills a table of local positions for each active-button
 * count from 1 to 4. ChangePostion counts the active toggles, picks the background texture and
 * moves each active toggle, in list order, to the next position for that count.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class HKUILeftButtonPosition : MonoBehaviour {

    /// <summary>
    /// 当前功能按钮集合
    /// </summary>
    public List<GameObject> toggles = new List<GameObject>();

    private Dictionary<int, List<Vector3>> postionDic = new Dictionary<int, List<Vector3>>();

    public UITexture leftButtonBG;
    public Texture2D textureTwo;
    public Texture2D textureThree;

    void Awake()
    {
        List<Vector3> _list = new List<Vector3>();
        _list.Add(new Vector3(530, 265));
        _list.Add(new Vector3(565, 90));
        _list.Add(new Vector3(565, -100));
        _list.Add(new Vector3(530, -280));
        postionDic.Add(4, _list);
        _list = new List<Vector3>();
        _list.Add(new Vector3(540, 170));
        _list.Add(new Vector3(565, -20));
        _list.Add(new Vector3(540, -215));
        postionDic.Add(3, _list);
        _list = new List<Vector3>();
        _list.Add(new Vector3(565, 95));
        _list.Add(new Vector3(565, -120));
        postionDic.Add(2, _list);
        _list = new List<Vector3>();
        _list.Add(new Vector3(565, -20));
        postionDic.Add(1, _list);
    }

    void Start()
    {
        
    }
	
	void Update () {
	
	}

    /// <summary>
    /// 出现时调用调整位置方法
    /// </summary>
    public void ChangePostion()
    {
        // The background shows whenever the list has entries, even if all of them are inactive.
        leftButtonBG.gameObject.SetActive(toggles.Count > 0);
        if (toggles.Count == 0)
        {
            return;
        }
        //统计各个功能按钮是不是打开着
        int _count = toggles.Where(l => l != null && l.activeSelf).Count();
        // _count skips null and inactive entries. Zero active leaves all positions unchanged, and
        // a count above 4 only logs.
        if (_count == 0)
        {
            return;
        }
        if (!postionDic.ContainsKey(_count))
        {
            HKDebug.Error(string.Format("没有设置数量为{0}左侧按钮数量的位置", _count), "HKDEBUG");
            return;
        }

        // textureTwo is used for exactly two buttons and textureThree for any other count. If
        // textureTwo is unset, two buttons fall back to textureThree, and a missing texture keeps
        // the current one.
        if (_count == 2 && textureTwo != null)
        {
            leftButtonBG.mainTexture = textureTwo;
        }
        else if (textureThree != null)
        {
            leftButtonBG.mainTexture = textureThree;
        }

        List<Vector3> _vector = postionDic[_count];

        // Example: for toggles A (active), B (inactive) and C (active), the count is 2, so A moves
        // to (565,95) and C to (565,-120). B keeps its position.
        int _index = 0;
        foreach (var item in toggles)
        {
            if (item != null && item.activeSelf)
            {
                item.transform.localPosition = _vector[_index];
                _index++;
            }
        }
    }
}
