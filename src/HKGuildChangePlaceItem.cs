/*
 * One selectable position row in the position-change popup. SetData binds a position index and
 * ticks the toggle when it matches the member's current position. It shows a current / max
 * headcount for every position except the last index of the places array.
 */
using UnityEngine;

public class HKGuildChangePlaceItem : MonoBehaviour
{
    [HideInInspector]
    public int currPlace;
    public UILabel label_PlaceName;
    public UIToggle toggle;
    public UILabel label_PlaceNum;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData(int place, int currNum, int changeModelPlace)
    {
        currPlace = place;

        toggle.value = place == changeModelPlace;

        label_PlaceName.text = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetPlaceByType(place);

        // The last index in places shows no headcount; for example, with 5 places, place 4 hides
        // it. For the other positions the maximum depends on the guild grade and the position.
        bool b = place != (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().places.Length - 1);

        label_PlaceNum.gameObject.SetActive(b);

        if (b)
        {
            int maxNum = HKSingletonMonoBehaviour<HKGuildUpManager>.GetInstance().GetMaxNumByLevelId(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().grade, place);
            label_PlaceNum.text = string.Format("[c7e8ef]{0} [7eadb8]/[-] {1}", currNum, maxNum);
        }       
    }

    public bool GetIsSelected()
    {
        return toggle.value;
    }
}
