/*
 * States a unit can be in, with None as the default zero value.
 */
using UnityEngine;

public enum UnitState
{
  None,
  Idle,
  Patrol,
  Attack,
}
