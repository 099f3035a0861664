/*
 * Scales a dust burst to a gym item's cell count; call Init before Emit, which needs it.
 */
using UnityEngine;

public class PlacementDust : MonoBehaviour
{
	private ParticleSystem parts;
	private int emissionAmount = 30;

	public void Init(GymItem i)
	{
		parts = GetComponent<ParticleSystem>();

		ParticleSystem.ShapeModule shape = parts.shape;
		ParticleSystem.ShapeModule shapeModule = parts.shape;
		shape.radius = Mathf.Lerp(shapeModule.radius, parts.shape.radius*4, ((float)i.ItemGrid.cellsCount / 36f));

		// Lerp clamps, so 18 cells gives 52 particles and 36 or more gives 90.
		emissionAmount = (int)Mathf.Lerp(15, 90, i.ItemGrid.cellsCount / 36f);
		Debug.Log(((float)i.ItemGrid.cellsCount) + " - " + parts.shape.radius + " - " + emissionAmount);
	}

	public void Emit()
	{
		parts.Emit(emissionAmount);
	}
}
