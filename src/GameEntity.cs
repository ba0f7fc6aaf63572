/*
 * Empty Entity subclass that adds no members of its own.
 */
using UnityEngine;

using jaldatec.system;
using jaldatec.events;

public class GameEntity : Entity
{
}
