/*
 * Serializable pair of a message name and an optional Unity object.
 */
using UnityEngine;
using System;
namespace WelnoVan.PauseTypes
{
	[Serializable]
	public class MessageAttributes
	{
		public string messageCall;

		public UnityEngine.Object objectData = null;
	}
}
