/*
 * Empty subclass that gives NPC objects the piece triggers from chessAnimation.
 */
using UnityEngine;

public class npcAnimatorScript : chessAnimation
{
}
