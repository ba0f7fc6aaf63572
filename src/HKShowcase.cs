/*
 * Reveals a grid of widgets page by page. AddItem makes each widget nearly transparent, turns off
 * its collider and queues it, and Begin locks clicks and asks the grid to reposition. onReposition
 * sets the spring's start target, and ShowEffect scrolls the spring by up to viewCount cells. When
 * the spring stops, the next batch fades in one after another, and ShowEffect is called again. It
 * repeats until the queue is empty, then unlocks clicks and turns the colliders back on.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKShowcase : MonoBehaviour {

    public UIPanel softClipPanel;
    public UIGrid itemGrid;
    public SpringPanel spring;
    public bool ClickLock;

    /// <summary>
    /// Number of cells in view, which is also the batch size.
    /// </summary>
    public int viewCount = 6;
    public List<UIWidget> dataList = new List<UIWidget>();
    /// <summary>
    /// Widgets still waiting to fade in, removed from the front in batches; dataList keeps all of
    /// them.
    /// </summary>
    public List<UIWidget> effectItemList = new List<UIWidget>();
    private float duration = 0.2f;

    private float delayTime;

    private bool beginPos;

    private void Awake() {
        itemGrid.transform.localPosition = new Vector3(itemGrid.cellWidth * 0.5f, 0, 0);
        itemGrid.onReposition = onReposition;
    }

    public void ClearData() {
        dataList.Clear();
    }

    public void AddItem(UIWidget _wid) {
        if(_wid == null) {
            return;
        }
        if(!_wid.gameObject.activeSelf) {
            _wid.gameObject.SetActive(true);
        }
        _wid.alpha = 0.01f;
        dataList.Add(_wid);
        effectItemList.Add(_wid);

        if(_wid.collider2D != null) {
            _wid.collider2D.enabled = false;
        }
    }

    public void Begin() {
        ClickLock = true;
        itemGrid.repositionNow = true;
    }

    private void onReposition() {
        if(dataList.Count == 0) {
            ClickLock = false;
            return;
        }

        // Starts the target at half the view width, e.g. cellWidth 100 and viewCount 6 give x =
        // 300.
        spring.target = new Vector3(itemGrid.cellWidth * viewCount * 0.5f, spring.target.y, 0);
        beginPos = true;
        ShowEffect();
    }

    private void ShowEffect() {
        if(effectItemList.Count > 0) {
            spring.onFinished = onSpringFinished;

            if(dataList.Count > viewCount) {
                int moveCount = Mathf.Min(effectItemList.Count, viewCount);
                float targetX = spring.target.x + moveCount * itemGrid.cellWidth * -1;
                spring.target = new Vector3(targetX, spring.target.y, 0);
            } else {
                // With 4 pending, viewCount 6 and cellWidth 100, 300 - 400 - 100 = -200, which
                // centres the shorter row.
                float targetX = spring.target.x + effectItemList.Count * itemGrid.cellWidth * -1 + (viewCount - effectItemList.Count) * 0.5f * itemGrid.cellWidth * -1;
                spring.target = new Vector3(targetX, spring.target.y, 0);
            }

            // On the first pass the panel and its clip offset jump straight to the target, so only
            // later batches scroll.
            if(beginPos) {
                softClipPanel.transform.localPosition = new Vector3(spring.target.x, spring.target.y, softClipPanel.transform.localPosition.z);
                softClipPanel.clipOffset = new Vector2(spring.target.x * -1, spring.target.y * -1);
            }
            beginPos = false;
            spring.enabled = true;
        } else {
            ClickLock = false;
            for(int i = 0; i < dataList.Count; i++) {
                if(dataList[i].collider2D != null) {
                    dataList[i].collider2D.enabled = true;
                }
            }
        }
    }

    private void onSpringFinished() {
        List<UIWidget> tempWids = new List<UIWidget>();
        // Takes at most viewCount widgets per batch, e.g. 8 pending gives 6 now and 2 on the next
        // pass.
        if(effectItemList.Count > viewCount) {
            tempWids = effectItemList.GetRange(0, viewCount);
            effectItemList.RemoveRange(0, viewCount);
        } else {
            tempWids = effectItemList.GetRange(0, effectItemList.Count);
            effectItemList.Clear();
        }

        ShowItemEffect(tempWids);
    }

    public void ShowItemEffect(List<UIWidget> _itemList) {
        delayTime = 0;
        for(int i = 0; i < _itemList.Count; i++) {
            UIWidget item = _itemList[i];
            TweenAlpha twa = TweenAlpha.Begin(item.gameObject, duration, 1.0f);
            // Delays grow by 0.2 s per item (0, 0.2, 0.4 s and so on), so items fade in one by
            // one.
            twa.delay = delayTime;

            HKMaterialItem mi = item.gameObject.GetComponent<HKMaterialItem>();
            if(mi != null) {
                mi.ShowIntoPar(delayTime);
            } else {
                HKUIKeyValueUnit ui = item.gameObject.GetComponent<HKUIKeyValueUnit>();
                if(mi != null) {
                    mi.ShowIntoPar(delayTime);
                }
            }
            delayTime += duration;
        }

        // Runs the next page once the last item's fade delay has passed.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(delayTime, () => {
            ShowEffect();
        });
    }
}
