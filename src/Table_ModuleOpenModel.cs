using System;

/// <summary>
/// 功能模块开启表的一行，model_id 即 HKModuleDefine.moduleType
/// </summary>
[Serializable]
public class Table_ModuleOpenModel : HKDataModelInterface
{
    public int model_id;
    public string model_name_i18n;//模块名
    public string model_des_i18n;//模块描述
    public string model_icon;//开启提示图标
    public string model_pic;//模块图片
    public int model_window_id;//模块主窗口 HKUIDefine.WindowType
    public int unlock_level;//开启等级
    public int done_task;//需要完成的任务，0为不需要
    public bool showTip;//开启时是否提示
    public string tip_desc_i18n;//未开启提示

    #region HKDataModelInterface implementation

    public int PRIMARY_KEY
    {
        get { return model_id; }
        set { model_id = value; }
    }

    public int ASSIST_KEY
    {
        get { return -1; }
        set {  }
    }

    /// <summary>
    /// LUID is model_id as a string. Setting it has no effect.
    /// </summary>
    public string LUID
    {
        get { return model_id.ToString(); }
        set { }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }

    #endregion
}
