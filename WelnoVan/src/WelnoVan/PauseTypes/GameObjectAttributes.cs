/*
 * Serializable setting that pairs a GameObject, null by default, with a PausingAffects scope,
 * TheGameObject by default.
 */
using UnityEngine;
using System;
namespace WelnoVan.PauseTypes
{
	[Serializable]
	public class GameObjectAttributes
	{
		public enum PausingAffects {TheGameObject, GameObjectAndChildren, RootAndChildren};
		
		public GameObject gameObject = null;
		
		public PausingAffects affects = PausingAffects.TheGameObject;
	}
}
