/*
 * Inspector-serialized list pairing each Animator with a controllerABName string; it holds data
 * only.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ModelAnimatorHolder : MonoBehaviour
{
	[Serializable]
	public class AnimatorControllerPair
	{
		public Animator animator;

		public string controllerABName;
	}

	public List<AnimatorControllerPair> animatorCtrs;
}
