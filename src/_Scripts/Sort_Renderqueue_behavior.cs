/// <summary>
/// Sets every material on this renderer one render-queue step below the widget's NGUI draw call, so
/// it draws just before that widget; this runs once, 0.1 seconds after Start.
/// </summary>
public class UISortBehavior : UnityEngine.MonoBehaviour {
	public UIWidget widgetInFrontOfMe;
	
	[System.NonSerialized]
	UnityEngine.Renderer m_renderer;
	
	void Start () {
		m_renderer = GetComponent<UnityEngine.Renderer>();
		Invoke ("SetRenderQueue",0.1f);
	}
	
	void SetRenderQueue () {
		if(widgetInFrontOfMe != null && widgetInFrontOfMe.drawCall != null)
		{
			foreach (UnityEngine.Material material in m_renderer.materials) {
				material.renderQueue = widgetInFrontOfMe.drawCall.renderQueue - 1;
			}
		}
	}	
}
