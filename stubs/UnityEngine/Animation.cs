// Stand-in for the Unity engine (animates nothing): Animator keeps the parameters and state that code sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object { }
	public class Avatar : Object { }

	public struct AnimatorStateInfo
	{
		internal string stateName;
		public bool IsName(string name) { return stateName == name || (stateName != null && stateName.EndsWith("." + name)); }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
		string state;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public Avatar avatar { get; set; }
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public bool isInitialized => true;
		public int layerCount => 1;

		public void SetTrigger(string name) { parameters[name] = true; }
		public void ResetTrigger(string name) { parameters.Remove(name); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out var v) && v is float f ? f : 0f; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }
		public float GetLayerWeight(int layerIndex) { return layerWeights.TryGetValue(layerIndex, out var w) ? w : layerIndex == 0 ? 1f : 0f; }
		public void Play(string stateName) { state = stateName; }
		public void Play(string stateName, int layer) { state = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
		public void CrossFade(string stateName, float transitionDuration) { state = stateName; }
		public void CrossFade(string stateName, float transitionDuration, int layer) { state = stateName; }
		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { stateName = state }; }
		public bool IsInTransition(int layerIndex) { return false; }
		public void Rebind() { }
	}

	[System.Serializable]
	public class AnimationCurve { }
}
