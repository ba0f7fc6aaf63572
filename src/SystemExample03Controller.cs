using UnityEngine;
using System.Collections.Generic;
using jaldatec.system;

public class SystemExample03Controller : MonoBehaviour 
{
    /// <summary>
    /// These serialized pairs are the source for DoubleTable.
    /// </summary>
    [SerializeField]private List<DictionaryPair.IntInt> m_doubles;
    public Dictionary<int, int> DoubleTable
    {
        get
        {
            if (this.m_doubleTable != null)
            {
                return this.m_doubleTable;
            }

            // The dictionary is built from the list on first access and cached. Later changes to
            // m_doubles are not reflected.
            return this.m_doubleTable = Reflection<object>.ToDictionary<int, int>(this.m_doubles);
        }
    }
    private Dictionary<int, int> m_doubleTable;

    [SerializeField]private List<DictionaryPair.StringAnimationCurve> m_easings;
    public Dictionary<string, AnimationCurve> EasingTable
    {
        get
        {
            if (this.m_easingTable != null)
            {
                return this.m_easingTable;
            }

            // Same lazy, cached conversion as DoubleTable, here for string-to-curve pairs.
            return this.m_easingTable = Reflection<object>.ToDictionary<string, AnimationCurve>(this.m_easings);                
        }
    }
    private Dictionary<string, AnimationCurve> m_easingTable;

    void Start()
    {
        HKDebug.Log("Debugging 'Doubles' Dictionary");
        foreach (var pair in this.DoubleTable)
        {
            HKDebug.Log(">> [" + pair.Key + "] -> [" + pair.Value + "]");
        }

        HKDebug.Log("Debugging 'Easings' Dictionary and sampling the Tangents");
        foreach (var pair in this.EasingTable)
        {
            var keys = pair.Value.keys;
            var tangents = string.Empty;
            foreach (var key in keys)
            {
                tangents += key.inTangent + ",";
            }
            // Drops the trailing comma left by the loop, turning "0,1.5," into "0,1.5".
            tangents = tangents.Substring(0, tangents.Length - 1);
            HKDebug.Log(">> [" + pair.Key + "] -> [" + tangents + "]");
        }
    }

    void OnGUI()
    {
        GUIStyle bodyStyle = new GUIStyle();
        bodyStyle.fontSize = 16;
        bodyStyle.fontStyle = FontStyle.Bold;
        bodyStyle.normal.textColor = Color.white;

        GUILayout.Label("\n This example is script-only. Check the Console output and the Example03 Controller script.", bodyStyle);
    }

}
