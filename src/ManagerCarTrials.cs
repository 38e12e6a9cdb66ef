/*
 * Empty singleton for car trials; it declares no members of its own.
 */
using UnityEngine;

public class ManagerCarTrials : Singleton<ManagerCarTrials>
{

}
