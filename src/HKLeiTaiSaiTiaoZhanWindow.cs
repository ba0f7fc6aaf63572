/*
 * An empty window class that adds nothing to HKUIWindowBase.
 */
using UnityEngine;

public class HKLeiTaiSaiTiaoZhanWindow : HKUIWindowBase
{
}
