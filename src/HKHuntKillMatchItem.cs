/*
 * One slot in the match lobby: shows a hero's head icon and name, or an empty placeholder whose
 * clicks are forwarded through OnAddHeroClick. A heroId of 0 marks the slot as empty, which the
 * match window uses to find free slots.
 */
using UnityEngine;

public class HKHuntKillMatchItem : MonoBehaviour
{
    public int index;
    public int heroId = 0;
    public GameObject heroObj;
    public UISprite spriteHeadIco;
    public UILabel labelName;
    public GameObject noHeroObj;

    public delegate void OnAddHeroClickDelegate();
    public OnAddHeroClickDelegate OnAddHeroClick;

    private void Awake()
    {
        UIEventListener.Get(noHeroObj).onClick += OnNoHeroObjClick;
    }

    private void OnNoHeroObjClick(GameObject go)
    {
        if (go==this.noHeroObj)
        {
            // OnAddHeroClick is called without a null check, so the owner assigns a handler in its
            // own Awake.
            this.OnAddHeroClick();
        }
    }

    public void SetData(HKHuntKillRoleModel model)
    {
        // A null model clears the slot and resets heroId to 0.
        bool state = model==null;
        this.heroObj.gameObject.SetActive(!state);
        this.noHeroObj.gameObject.SetActive(state);
        if (state)
        {
            this.heroId = 0;
            return;
        }
        this.heroId = model.heroId;
        HKIconManager.SetImage(this.spriteHeadIco, HKAtlasDefine.COMMON_ICON, HKIconDefine.getHeadIconByOcc(model.job));
        this.labelName.text = model.name;
    }
}
