/*
 * Activity categories with fixed integer values 1 through 4, each numbered explicitly.
 */
using UnityEngine;

public enum ActivityTimeConstants
{
	BOSS_TYPE		=	1,
	BATH_HOLY_LIGHT =	2,
    HUNTKILL        =   3,
    LIMIT_TIME_SHOP =	4,
}
