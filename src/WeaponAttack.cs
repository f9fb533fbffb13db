/*
 * Stores an Inspector-assigned Transform named Controller and has no behaviour of its own.
 */
using UnityEngine;

public class WeaponAttack : MonoBehaviour
{
	
	
	public Transform Controller;
}
