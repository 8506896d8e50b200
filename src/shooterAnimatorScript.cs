/*
 * Shooter subclass of AnimatorScript that adds no members of its own.
 */
using UnityEngine;

public class shooterAnimatorScript : AnimatorScript
{

}
