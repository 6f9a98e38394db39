/*
 * Serializable pair of a Unity object reference and a PausingAffects scope that adds
 * JustThisBehaviour to the GameObjectAttributes choices and defaults to it.
 */
using System;
using UnityEngine;
using System.Reflection;

namespace WelnoVan.PauseTypes
{
	[Serializable]
	public class TypeAttributes
	{
		public enum PausingAffects {JustThisBehaviour, TheGameObject, GameObjectAndChildren, RootAndChildren};
		
			public UnityEngine.Object script = null;
			
			public PausingAffects affects = PausingAffects.JustThisBehaviour;
	}
}
