/*
 * Shared enums for AI states, navigation modes, target movement kinds and screen alignments.
 */
using UnityEngine;

public enum AIState { Idle, Patrol, Attacking, TurnPosition };
public enum NavMode {Third, Cockpit, None}
public enum TargetBehavior {Static, Moving, Flying}

namespace HWRcomponent
{
	public enum Alignment {None, LeftTop, RightTop, LeftBot, RightBot, MiddleTop, MiddleBot};
}
