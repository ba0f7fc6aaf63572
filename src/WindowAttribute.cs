/*
 * Plain data records: WindowItem describes one window and its linked window lists, and RootItem
 * holds a root's default windows and co-existing roots. In WindowItem only panels is created up
 * front; the other lists start null.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class WindowItem
{
    public HKUIWindowBase win;
    public HKUIDefine.RootType root;
    public List<HKUIDefine.WindowType> openWindows;
    public List<HKUIDefine.WindowType> closeWindows;
    public List<HKUIDefine.WindowType> reOpenWindows;
    public List<HKUIDefine.WindowType> reCloseWidnows;
    public List<UIPanel> panels = new List<UIPanel>();
    public bool isMaximize;
    public bool isModelWindow;
    public string openSound;
}

public class RootItem
{
    public List<HKUIDefine.WindowType> defaultWindow;
    public List<HKUIDefine.RootType> withRoot;
}
