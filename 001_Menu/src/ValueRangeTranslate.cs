using UnityEngine;

//Translate the value of a range into the same value proportionnally in another range.
//exemple : recovers value distance between two sprites ans calculate the corresponding value in a value for a speed
public static class ValueRangeTranslate
{
	//translate on float
	public static float TranslateFloat(float valueToTranslate, float range1Min, float range1Max, float range2Min, float range2Max, bool trowErrors = true)
	{
		// Not clamped: values outside range 1 extrapolate. Example: 5 in [0,10] to [100,200] gives
		// 150. Reversed ranges work, so 2 in [0,10] to [1,0] gives 0.8.
		float valueTranslated = (valueToTranslate - range1Min) * (range2Max - range2Min) / (range1Max - range1Min) + range2Min;
		// When range1Min equals range1Max, the result is NaN only if the value equals them too.
		// Any other value gives an infinity, which is not logged.
		if (trowErrors && float.IsNaN(valueTranslated))
		{
			Debug.LogError("ValueRangeTranslate error. Range 1 min cannot be the same than Range 1 max");
		}
		return valueTranslated;
	}

	//translate applied on an vector (just translate x and y)
	public static Vector2 TranslateVector2(Vector2 valueToTranslate, Vector2 range1Min, Vector2 range1Max, Vector2 range2Min, Vector2 range2Max, bool trowErrors = true)
	{
		// Each axis is translated on its own with its own ranges.
		return new Vector2(TranslateFloat(valueToTranslate.x, range1Min.x, range1Max.x, range2Min.x, range2Max.x, trowErrors), TranslateFloat(valueToTranslate.y, range1Min.y, range1Max.y, range2Min.y, range2Max.y, trowErrors));
	}

}
