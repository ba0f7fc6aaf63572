/*
 * Loads guide function detail rows into a dictionary keyed by id. Before storing each row, it
 * parses the row's "x|y|z" position string into positionVector3. Callers can then fetch a single
 * row by id or all rows of a type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class HKGuideFunctionDetailsDataManager : HKSingletonMonoBehaviour<HKGuideFunctionDetailsDataManager>
{
    public Dictionary<int,GuideFunctionDetailsModel> guideFunctionDetailsModels;

    public void LoadAllData(System.Action _onLoad)
    {

        string _tableName = "DataBaseTables/guide_function_details";

        if(string.IsNullOrEmpty(_tableName))
            return;

        if(guideFunctionDetailsModels == null)
            guideFunctionDetailsModels = new Dictionary<int,GuideFunctionDetailsModel>();
        else
            guideFunctionDetailsModels.Clear();

        // If neither the config loader nor Resources returns a table, the method returns without
        // calling _onLoad.
        HKTableGuideFunctionDetailsModel tableGuideFunctionDetailsModel = HKResLoad.GetInstance().LoadConfig("guide_function_details") as HKTableGuideFunctionDetailsModel;

        if (tableGuideFunctionDetailsModel == null)
        {
            HKTableGuideFunctionDetailsModel model = Resources.Load<HKTableGuideFunctionDetailsModel>(_tableName);

            if (null == model)
                return;
            tableGuideFunctionDetailsModel = model;
        }

        foreach (GuideFunctionDetailsModel detailsModel in tableGuideFunctionDetailsModel.Datas)
        {
            // Only the first row for an id is parsed and stored, and later duplicates are skipped
            // untouched.
            if (!guideFunctionDetailsModels.ContainsKey(detailsModel.id))
            {
                AnalysisPosition(detailsModel);
                guideFunctionDetailsModels.Add(detailsModel.id, detailsModel);
            }

        }
     
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    /// <summary>
    /// For example, "1.5|0|-2" gives (1.5, 0, -2). An empty string, or one that does not split into
    /// exactly three parts, leaves positionVector3 unchanged.
    /// </summary>
    public void AnalysisPosition(GuideFunctionDetailsModel _detailsModel)
    {
        if (string.IsNullOrEmpty(_detailsModel.position))
        {
            return;
        }

        string[] tempStr=  _detailsModel.position.Split('|');

        if (tempStr.Length != 3)
        {
            return;
        }
        // float.Parse uses the invariant culture and throws on non-numeric parts, which aborts
        // the whole load.
        _detailsModel.positionVector3 = new Vector3(float.Parse(tempStr[0], CultureInfo.InvariantCulture), float.Parse(tempStr[1], CultureInfo.InvariantCulture), float.Parse(tempStr[2], CultureInfo.InvariantCulture));
    }
    public GuideFunctionDetailsModel GetGuideFunctionDetailById(int _id)
    {
        GuideFunctionDetailsModel model = null;
        // Returns null when the id is not loaded.
        if (guideFunctionDetailsModels.TryGetValue(_id, out model))
        {
            return model;
        }
        return model;
    }

    /// <summary>
    /// Returns matching rows in dictionary enumeration order, or an empty list when none match.
    /// </summary>
    public List<GuideFunctionDetailsModel> GetGuideFunctionDetailsModelListByType(int _type)
    {
        List<GuideFunctionDetailsModel> list=new List<GuideFunctionDetailsModel>();
        foreach(GuideFunctionDetailsModel model in guideFunctionDetailsModels.Values)
        {
            if(model.type==_type)
            {
                list.Add(model);
            }
        }
        return list;
    }
}
