/*
 * State that ManagerBundle saves as JSON: its current bundle and its starter-pack flag.
 */
using System;
using UnityEngine;

[Serializable]
public class ManagerBundleData
{
	public bool isStarterPack;
	public Bundle currentBundle;
}
