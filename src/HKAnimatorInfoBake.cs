/*
 * Asset that stores a sprite template name, a list of Mecanim events and one enabled flag per
 * animator layer.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKAnimatorInfoBake : ScriptableObject
{
    public string spriteTemplateName;
    public List<MecanimEvents.Event>    eventsBake = new List<MecanimEvents.Event>();
    public List<bool>                       layerEnabled = new List<bool>();
}
