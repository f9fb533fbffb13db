/*
 * Interface with a single parameterless callback for implementers to run on demand.
 */
using UnityEngine;
namespace SelteMex
{
	interface IuserInIcentivizedCallback
	{
		void incentivizeUsers();
	}
}
