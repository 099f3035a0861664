// Stand-in for the Unity engine (animates nothing): Animator keeps the state and layer weights that code sets.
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
		readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
		string state;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public Avatar avatar { get; set; }
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public bool isInitialized => true;
		public int layerCount => 1;

		/// <summary>
		/// Parameter values are dropped, so they never cause a transition; in Unity they drive the
		/// controller's transitions.
		/// </summary>
		public void SetTrigger(string name) { }
		public void ResetTrigger(string name) { }
		public void SetBool(string name, bool value) { }
		public void SetFloat(string name, float value) { }
		public void SetInteger(string name, int value) { }
		public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }
		public float GetLayerWeight(int layerIndex) { return layerWeights.TryGetValue(layerIndex, out var w) ? w : layerIndex == 0 ? 1f : 0f; }
		public void Play(string stateName) { state = stateName; }
		public void Play(string stateName, int layer) { state = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { state = stateName; }
		/// <summary>
		/// Every layer index reports the last state passed to Play or CrossFade; Unity tracks a
		/// state for each layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { stateName = state }; }
		public bool IsInTransition(int layerIndex) { return false; }
		public void Rebind() { }
	}

	[System.Serializable]
	public class AnimationCurve { }
}
