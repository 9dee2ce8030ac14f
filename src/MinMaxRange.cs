/*
 * Attribute that holds a float min and max, both set by its constructor.
 */
using UnityEngine;

public class MinMaxRangeAttribute : PropertyAttribute
{
	public MinMaxRangeAttribute(float min, float max)
	{
		this.min = min;
		this.max = max;
	}

	public float min;

	public float max;
}
