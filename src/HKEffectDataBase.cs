/*
 * Serializable settings that describe how one effect is spawned: prefab path, bind target and
 * mode, offsets, timing and display flags. RelativelyShow and RelativelyHide mirror
 * IsRelativelyCoordinate. IsBindName is true only in BindName mode with relative coordinates
 * switched off.
 */
using System;
using UnityEngine;

[Serializable]
public class HKEffectDataBase
{
	public bool IsRelativelyCoordinate;

	public Vector3 relativelyCoordinateOffset = Vector3.zero;

	public string path;

	public bool IsEnable = true;

	public int renderQueue = -1;

	public float delayTime;

	public GameObject bindGameObject;

	public EffectBindPosType effectBindPosType;

	public string bindName;

	public Vector3 bindOffset;

	public float dealyDestroyTimeK = 1f;

	public bool worldRotationZero;

	public float relativelyCoordinateAngle;

	public bool relativelybindLocalAngle;

	public bool relativelybindLocalScale;

	public bool billboard;

	public bool isUIEffect;

	public bool topFront;

	public bool RelativelyShow()
	{
		return this.IsRelativelyCoordinate;
	}

	public bool RelativelyHide()
	{
		return !this.IsRelativelyCoordinate;
	}

	public bool IsBindName()
	{
		return this.effectBindPosType == EffectBindPosType.BindName && this.RelativelyHide();
	}
}
