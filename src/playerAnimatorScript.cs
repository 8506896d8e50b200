/*
 * Empty subclass that gives player objects the piece triggers from chessAnimation.
 */
using UnityEngine;

public class playerAnimatorScript : chessAnimation
{
}
