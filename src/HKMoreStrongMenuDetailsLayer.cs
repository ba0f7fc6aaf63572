/*
 * Fetches the guide-function detail models for one type, copies them into an object list and
 * passes that list to the list content for display.
 */
using System.Collections.Generic;
using UnityEngine;
public class HKMoreStrongMenuDetailsLayer : MonoBehaviour
{
    public AdvenceListContent m_advenceListContent;

    int m_type;

    public void InitWithLayer( int _type)
    {
        List<GuideFunctionDetailsModel> list = HKSingletonMonoBehaviour<HKGuideFunctionDetailsDataManager>.GetInstance().GetGuideFunctionDetailsModelListByType(_type);

        List<object> data = new List<object>();
        for (int i = 0; i < list.Count; i++)
        {
            data.Add(list[i]);
        }

        m_advenceListContent.setData(data);
    }
}
